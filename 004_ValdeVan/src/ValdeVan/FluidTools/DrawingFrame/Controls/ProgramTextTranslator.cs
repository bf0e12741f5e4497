using ValdeVan.Common;


namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
	public class ProgramTextTranslator : IContentTranslator
	{
		#region IContentTranslator Members

		public bool _f4b0b_
		{
			get
			{
				return false;
			}
		}

		public string _f4b0c_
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
		/// Returning null means no text id is resolved by this translator.
		/// </summary>
		bool ValdeVan.Common.IContentTranslator.IsReady { get { return _f4b0b_; } }
		string ValdeVan.Common.IContentTranslator.DkiLanguage { get { return _f4b0c_; } }
		void ValdeVan.Common.IContentTranslator.LoadTranslationTableNow() { _f4b0d_(); }

		public string ResolveTextId( string textId )
		{
			return null;
		}

		public string TranslateTildeText( string text )
		{
			// Null and empty text are returned unchanged without calling the translator.
			if( !string.IsNullOrEmpty( text ) )
				return GalriVia.SharedResources.TransProg( text, true );
		
			return text;
		}
		public string Translate( string text )
		{
			return this.TranslateTildeText( text );
		}

		public void _f4b0d_()
		{
		}
		#endregion
	}
}
