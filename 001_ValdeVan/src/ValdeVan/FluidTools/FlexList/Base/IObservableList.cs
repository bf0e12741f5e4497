/*
 * Lets subscribers learn of changes through a plain CollectionChanged event.
 */
using System;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public interface IObservableList
	{
		event EventHandler CollectionChanged; 
	}
}
