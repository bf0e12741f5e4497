using System;
using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Caching;
using System.Net.Http;

namespace GalriVia
{
	//Encapsulates the functionality of a component as part of a schematic.
    public partial class FTComponent
    {
        // A type used to represent a menu item like object in a GUI display
        public class EventHandlerItem
        {
            /// <summary>
            /// A GUI menu entry: an object kind, an action, and the obj string the action targets.
            /// </summary>
            public EventHandlerItem(_f3969_ t, string o, _f396a_ a)
            {
                _f396b_ = t;
                _f520_ = a;
                this.obj = o;
            }
            public _f3969_ _f396b_;
            public _f396a_ _f520_;

            public string obj;

            /// <summary>
            /// The caption comes only from the action. None, or an action with no case here, gives
            /// an empty string.
            /// </summary>
            public override string ToString()
            {
                switch (_f520_)
                {
                    case _f396a_._e1a4_:
                        return "Goto Object";
                    case _f396a_._e1a5_:
                        return "Goto Page";
                    case _f396a_._e1a6_:
                        return "Object Properties...";
                    case _f396a_._e1a7_:
                        return "Page Properties...";
                    case _f396a_._e1a8_:
                        return "Display Tool Tip";
                    default:
                        return "";
                }
            }
            // An indication of the type of object being described 
            public enum _f3969_
            {
                None,
                _e19f_,
                _e1a0_,
                _e1a1_,
                _e1a2_,
                _e1a3_
            }
            // An indication of the type of action that is tied to the menu item
            public enum _f396a_
            {
                None,
                _e1a4_,
                _e1a5_,
                _e1a6_,
                _e1a7_,
                _e1a8_
            }
        }
    }
}
