using System;
using System.Text;
using System.Collections.Generic;
using ValdeVan.Common;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Defines the settings for excel export
    /// </summary>
    public class ExcelExportSettings
    {
        /// <summary> determines whether attribute links should be exported as link, text string or whether only recent, but not necessarily up-to-date versions of attribute links should be exported. </summary>
        public bool PerformLinkExport { get; set; }

        /// <summary> determines whether link references should be stored to/read from Excel cells that are marked a link. </summary>
        public bool PerformReferencesExport { get; set; }

        /// <summary> the .CSV single value delimiter </summary>
        public string Delimiter { get; set; }
        
        /// <summary> the encoding to use </summary>
        public Encoding Encoding { get; set; }

        /// <summary> the full path and filename to write the CSV content to</summary>
        public string FileName { get; set; }

        /// <summary> the translator to be used (or null) </summary>
        public IContentTranslator Translator { get; set; }

        /// <summary> the resolver to resolve references, or null </summary>
        public Common.ExportLinkReferencesResolver ReferencesResolver { get; set; }

        /// <summary>
        /// By default both link export and reference export are on, the delimiter is a semicolon,
        /// and the encoding is the system ANSI code page.
        /// </summary>
        public ExcelExportSettings()
        {
            PerformLinkExport = true;
            PerformReferencesExport = true;
            Delimiter = ";";
            Encoding = Encoding.Default;
            FileName = null;
            Translator = null;
        }
    }

    /// <summary>
    /// Class used to export only a part of the opened circuit diagram. Rows beyond "StartRow" and "NumberOfExportedRows" will be cut off.
    /// If nothing is set, the entire (non-shortened) circuit diagram will be exported.
    /// </summary>
    public class ToCircExportParams
    {
        public int StartRow { get; set; }
        
        public int NumberOfExportedRows { get; set; }
        
        public ToCircExportParams()
        {
            // When both values are 0, nothing is cut off and the whole diagram is exported.
            StartRow = 0;
            NumberOfExportedRows = 0;
        }   
    }
    
    /// <summary>
    /// Carries information about which textual attribute links were updated on import for a specific attribute, see UpdatedAttributeLinkInfoCollection below.  
    /// </summary>
    public class UpdatedAttributeLinkInfo
    {
        public string OldTextualLink { get; set; }
        
        public string NewTextualLink { get; set; }
        
        public long ObjectID { get; set; }

        public UpdatedAttributeLinkInfo( string oldTextualLink, string newTextualLink, long objectId )
        {
            OldTextualLink = oldTextualLink;
            NewTextualLink = newTextualLink;
            ObjectID = objectId;
        }

        /// <summary>
        /// The default instance has an empty old link, so UpdatedAttributeLinkInfoCollection.Add
        /// turns it down.
        /// </summary>
        public UpdatedAttributeLinkInfo() : this("", "", 0)
        {}

        /// <summary>
        /// Strings are compared ordinally, so links that differ only in case count as different.
        /// </summary>
        public bool IsEqualTo( UpdatedAttributeLinkInfo other )
        {
            try
            {
                // check if same instance
                if( Object.ReferenceEquals( other, this ) )
                {
                    return true;
                }

                // check other instance validity
                if( other == null )
                {
                    return false;
                }

                // check valuy equality
                if( !String.Equals( OldTextualLink, other.OldTextualLink, StringComparison.Ordinal ) )
                {
                    return false;
                }
                if( !String.Equals( NewTextualLink, other.NewTextualLink, StringComparison.Ordinal ) )
                {
                    return false;
                }
                if( ObjectID != other.ObjectID )
                {
                    return false;
                }

                // all values match
                return true;

            }
            catch( Exception )
            {
            }

            // can't tell
            return false;

        }

        public override string ToString()
        {
            return String.Format( "Old: '{0}', New: '{1}', ID: {2}", OldTextualLink, NewTextualLink, ObjectID );
        }
    }
    
    /// <summary>
    /// Carries information about which textual attribute links were updated on import. 
    /// The dictionary maps from object ids to the old/new textual attribute links.
    /// On Export, having this information makes it possible to check, which attribute object an attribute link is referring to. 
    /// By comparing the object ids on Export with such contained in the collection, it is determined whether an update has been applied
    /// to a certain attribute link and hence, what the up-to-date attribute link would look like.
    /// </summary>
    public class UpdatedAttributeLinkInfoCollection : IEnumerable<UpdatedAttributeLinkInfo>
    {
        /// <summary>
        /// Entries are grouped by object id, and one id can hold several different old/new pairs.
        /// </summary>
        private Dictionary<long, List<UpdatedAttributeLinkInfo>> m_UpdateInfos = new Dictionary<long, List<UpdatedAttributeLinkInfo>>();

        public bool IsEmpty { get { return ( m_UpdateInfos.Count == 0 ); } }

        public bool Add( UpdatedAttributeLinkInfo updatedAttributeLinkInfo )
        {
            // ignore unexpected additions
            if( updatedAttributeLinkInfo == null )
            {
                return false;
            }
            if( string.IsNullOrEmpty( updatedAttributeLinkInfo.OldTextualLink ) )
            {
                return false;
            }

            try
            {
                // try to find list with given object id
                List<UpdatedAttributeLinkInfo> updateInfoList;
                // Duplicates are rejected only within the same object id, by comparing all three
                // fields.
                if( m_UpdateInfos.TryGetValue( updatedAttributeLinkInfo.ObjectID, out updateInfoList ) )
                {
                    // check for duplicates
                    foreach( var item in updateInfoList )
                    {
                        if( item.IsEqualTo( updatedAttributeLinkInfo ) )
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // create new dictionary entry if not already there
                    updateInfoList = new List<UpdatedAttributeLinkInfo>();
                    m_UpdateInfos[updatedAttributeLinkInfo.ObjectID] = updateInfoList;
                }

                // add updated item
                updateInfoList.Add( updatedAttributeLinkInfo );
                return true;
            }
            catch( Exception )
            {
            }

            // couldn't add
            return false;

        }

        public void Clear()
        {
            try
            {
                m_UpdateInfos.Clear();
            }
            catch( Exception )
            {
            }
        }
        
        /// <summary>
        /// This scans every entry, so the cost grows with the total number of entries; the result
        /// is an empty list when nothing matches, and null for an empty key or on failure.
        /// </summary>
        public List<UpdatedAttributeLinkInfo> GetEntriesFor( string oldTextualLink )
        {
            try
            {
                if( string.IsNullOrEmpty( oldTextualLink ) )
                {
                    return null;
                }

                List<UpdatedAttributeLinkInfo> allEntries = new List<UpdatedAttributeLinkInfo>();
                foreach( List<UpdatedAttributeLinkInfo> updatedUpdateInfoEntryList in m_UpdateInfos.Values )
                {
                    foreach( UpdatedAttributeLinkInfo info in updatedUpdateInfoEntryList )
                    {
                        if( String.Equals( oldTextualLink, info.OldTextualLink, StringComparison.Ordinal ) )
                        {
                            allEntries.Add( info );
                        }
                    }
                }
                return allEntries;
            }
            catch( Exception )
            {
            }
            return null;
        }

        public List<UpdatedAttributeLinkInfo> GetEntriesFor( long objectId )
        {
            try
            {
                // try to find list with given object id
                List<UpdatedAttributeLinkInfo> updateInfoList;
                if( m_UpdateInfos.TryGetValue( objectId, out updateInfoList ) )
                {
                    // Returns the stored list itself, so changes by the caller show up in the
                    // collection.
                    return updateInfoList;
                }

                // not found
                
            }
            catch( Exception )
            {
            }

            return null;        
        }

        /// <summary>
        /// The order follows the dictionary's enumeration order, which is not guaranteed to be the
        /// insertion order.
        /// </summary>
        public IEnumerator<UpdatedAttributeLinkInfo> GetEnumerator()
        {
            foreach( KeyValuePair<long, List<UpdatedAttributeLinkInfo>> mapEntry in m_UpdateInfos )
            {
                foreach( UpdatedAttributeLinkInfo updateInfo in mapEntry.Value )
                {
                    yield return updateInfo;
                }
            }        
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ExportStyles
    {
        public List<System.Drawing.Color> Colors { get; set; }
        public List<System.Drawing.Color> BgColors { get; set; }
        public List<string> Fonts { get; set; }
        public List<double> FontSizes { get; set; }
        public List<System.Drawing.FontStyle> FontStyles { get; set; }

        public ExportStyles()
        {
            // Every list starts with room for one item.
            Colors      = new List<System.Drawing.Color>(1);
            BgColors    = new List<System.Drawing.Color>(1);
            Fonts       = new List<string>(1);
            FontSizes   = new List<double>(1);
            FontStyles  = new List<System.Drawing.FontStyle>(1);
        }
    }

}
