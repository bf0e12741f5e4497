/*
 * Passes every text translation to the shared program resources and holds no table of its own. It
 * reports that it is not ready, has no custom language and resolves no text ids.
 */
using ValdeVan.Common;


namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
	public class ProgramTextTranslator : IContentTranslator
	{
		#region IContentTranslator Members

		public bool IsReady
		{
			get
			{
				return false;
			}
		}

		public string DkiLanguage
		{
			get
			{
				return GalriVia.SharedResources.language_program;
			}
		}

		public string CustomLanguage
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Explicit interface members call the public ones, so both access paths return the same
		/// values.
		/// </summary>
		bool ValdeVan.Common.IContentTranslator.IsReady { get { return IsReady; } }
		string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return DkiLanguage; } }
		void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { LoadTranslationTableNow(); }

		public string ResolveTextId( string textId )
		{
			return null;
		}

		public string TranslateTildeText( string text )
		{
			// A null or empty text is returned as is, without calling the shared resources.
			if( !string.IsNullOrEmpty( text ) )
				return GalriVia.SharedResources.TransProg( text, true );
		
			return text;
		}
		public string Translate( string text )
		{
			return this.TranslateTildeText( text );
		}

		/// <summary>
		/// Does nothing, because this translator has no table of its own to load.
		/// </summary>
		public void LoadTranslationTableNow()
		{
		}
		#endregion
	}
}
