/*
 * Describes a component's symbol: a symbol name _f52a_, three flags, a list of Requirement objects
 * and two derived tests. _f3966_ looks the name up in SharedResources.SymbolSpecification, and
 * _f3967_ combines the flag _f3963_ with one fixed symbol name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {
        public partial class SymbolData
        {
            public string _f52a_;
            public bool _f3963_;
            public bool _f3964_;
            public bool _f3965_;
            public bool _f3966_
            {
                get
                {
                    try
                    {
                        // The lookup upper-cases the name, so specification keys are matched in
                        // upper case. The result is false when the name, the table or the entry's
                        // _f3e45_ is null, and on any exception.
                        if (_f52a_ != null && SharedResources.SymbolSpecification != null && SharedResources.SymbolSpecification.ContainsKey(_f52a_.ToUpper()))
                        {
                            if (SharedResources.SymbolSpecification[_f52a_.ToUpper()]._f3e45_ != null)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    catch
                    {
                    }
                    return false;
                }
            }
            public bool _f3967_
            {
                get
                {
                    try
                    {
                        // This comparison is exact and case-sensitive, unlike the upper-cased
                        // lookup above.
                        return _f3963_ || (_f52a_ != null && _f52a_ == "solenoid-coil");
                    }
                    catch
                    {
                    }
                    return false;
                }
            }
            public List<Requirement> _f3968_;
            /// <summary>
            /// Shallow copy, so the clone shares the same _f3968_ list.
            /// </summary>
            public SymbolData Clone()
            {
                return (SymbolData)this.MemberwiseClone();
            }
        }
    }
}
