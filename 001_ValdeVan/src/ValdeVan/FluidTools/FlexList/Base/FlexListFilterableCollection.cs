/*
 * Wraps a filterable object collection. It passes the objects through unchanged and prefixes
 * right-column property names with a level name guessed from the object selection for the given
 * property set. Both iterators run lazily and yield nothing when the wrapped collection is null.
 */
using System.Collections;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.FlexList.Base
{
  /// <summary>
  /// Wraps an IFlexListObjectClassCollection and adds selction information to its objects.
  /// </summary>
  public class FlexListFilterableCollection : IFlexListObjectClassCollection
  {
    private IFlexListObjectClassCollection m_OriginalCollection;
    private FlexListObjectSelectionCollection m_ObjectSeletion;

    /// <summary>
    /// Props into the original IFlexListCollection and modifies the output
    /// based on the given and matching FlexListCollectionSelction.
    /// </summary>
    /// <param name="originalCollection"></param>
    /// <param name="objectSelection"></param>
    public FlexListFilterableCollection(IFlexListObjectClassCollection originalCollection, FlexListObjectSelectionCollection objectSelection)
    {
      m_OriginalCollection = originalCollection;
      m_ObjectSeletion = objectSelection;
    }

    public IEnumerable<FlexListObjectClass> FilterableObjects()
    {
      if (m_OriginalCollection == null)
        yield break;

      foreach (var visibleObject in m_OriginalCollection.FilterableObjects())
        yield return visibleObject;
    }

    public IEnumerable<FlexListProperty> FilterableRightColumnProperties(string propSetName)
    {
      if (m_OriginalCollection == null)
        yield break;

      var levelName = "";
      // With no selection, or no guessed level, the properties are yielded as they are.
      if (m_ObjectSeletion != null)
        levelName = m_ObjectSeletion.GuessLevelSelectorFor(propSetName);

      foreach (var rightColumnProp in m_OriginalCollection.FilterableRightColumnProperties(propSetName))
      {
        if (string.IsNullOrEmpty(levelName))
          yield return rightColumnProp;
        else
        {
          // Renames a copy so that the wrapped collection's property keeps its name; a level 'L'
          // turns 'Name' into 'L.Name'.
          var leveledName = rightColumnProp.CreateCopy();
          leveledName.Name = levelName + "." + leveledName.Name;
          yield return leveledName;
        }
      }
    }
  }
}
