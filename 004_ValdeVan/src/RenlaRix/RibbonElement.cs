/*
 * Wraps one DevExpress ribbon object (a page, page group, bar item, item link or popup menu)
 * behind a single set of properties such as Caption, Enabled, Visible and Checked. Each public
 * property forwards to a private delegate field and passes it DevElement. The field initializers
 * supply fallback delegates, and the constructor for the wrapped object's kind replaces only the
 * delegates that kind supports. As a result, unsupported reads return an empty string, false, zero
 * or Default, and unsupported writes are ignored. Enabling or disabling a bar item or page group
 * also swaps the item's SVG image between regular and disabled variants held in the owning
 * RibbonAndStatusBar's SvgTable. A disabled variant is built and cached the first time it is
 * needed.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles;
using RibbonButtonStyle = DevExpress.XtraBars.BarButtonStyle;

namespace RenlaRix
{
    /// <summary>
    /// Type records which kind of element is wrapped. The page, group and popup constructors set it
    /// directly, the bar item constructor derives it from the item's runtime class, and the link
    /// constructor asks RibbonTypeConverter.
    /// </summary>
    public class RibbonElement
    {
        /****************************
		 * Data
		 ***************************/
        private string customCaption = null; // To distinguish between caption and editname

        #region Public Properties

        /// <summary>
        /// Pages, groups, bar items and popup menus return their DevExpress Name. Item links and
        /// elements built with the internal constructor keep the fallback delegate and return an
        /// empty string.
        /// </summary>
        public string Ident
        {
            get
            {
                return getIdent(DevElement);
            }
        }

        /// <summary>
        /// For a bar item, setting the caption also overwrites the Caption of every link to it. For
        /// an item link, it reads and writes UserCaption, which affects only that link.
        /// </summary>
        public string Caption
        {
            get
            {
                return getCaption(DevElement);
            }
            set
            {
                setCaption(DevElement, value);
            }
        }

        /// <summary>
        /// Only edit items replace these delegates. They read or rename the BarEditItem's Edit, and
        /// the setter does nothing when Edit is null.
        /// </summary>
        public string EditName
        {
            get
            {
                return getEditName(DevElement);
            }
            set
            {
                setEditName(DevElement, value);
            }
        }

        /// <summary>
        /// Unlike the other properties, the value is kept locally as well as being written to the
        /// element's caption. Reading returns the stored value, not the live caption.
        /// </summary>
        public string CustomCaption
        {
            get
            {
                return customCaption;
            }
            set
            {
                customCaption = value;
                setCaption(DevElement, value);
            }
        }

        /// <summary>
        /// Maps to ShortcutKeyDisplayString on bar items. It changes only the displayed text, not
        /// the key binding.
        /// </summary>
        public string ShortcutDescription
        {
            get
            {
                return getShortcutDescription(DevElement);
            }
            set
            {
                setShortcutDescription(DevElement, value);
            }
        }

        /// <summary>
        /// No constructor replaces the TextID delegates. The getter therefore always returns an
        /// empty string, and the setter discards its value.
        /// </summary>
        public string TextID
        {
            get
            {
                return getTextID(DevElement);
            }
            set
            {
                setTextID(DevElement, value);
            }
        }

        /// <summary>
        /// Only BarCheckItem elements replace these delegates. Every other kind reads false and
        /// ignores writes.
        /// </summary>
        public bool Checked
        {
            get
            {
                return getChecked(DevElement);
            }
            set
            {
                setChecked(DevElement, value);
            }
        }


        /// <summary>
        /// True for a bar item that has a small, large or SVG image. Every other kind reads false.
        /// </summary>
        public bool HasImage
        {
            get
            {
                return getHasImage(DevElement);
            }
        }

        /// <summary>
        /// Pages keep the fallback delegates, so a page reads false and ignores writes. Groups and
        /// bar items read true when the cast of DevElement fails.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return getEnabled(DevElement);
            }
            set
            {
                setEnabled(DevElement, value);
            }
        }

        /// <summary>
        /// Key into the per-status SVG dictionaries of RibbonAndStatusBar.SvgTable. Empty until
        /// assigned.
        /// </summary>
        private string imageIdentifier = "";
        public string ImageIdentifier
        {
            get { return imageIdentifier; }
            // Storing the key and then setting Enabled to true runs the enable delegate. For a bar
            // item, that delegate looks up the regular image under the new key and applies it, so
            // the new identifier shows at once.
            set
            {
                imageIdentifier = value;
                Enabled = true;
            }
        }

        /// <summary>
        /// For a bar item, reading returns true if any link is visible; otherwise it falls back to
        /// the visibility of the item's Quick Access Toolbar copy. Writing changes only the links.
        /// </summary>
        public bool Visible
        {
            get
            {
                return getVisible(DevElement);
            }
            set
            {
                setVisible(DevElement, value);
            }
        }

        /// <summary>
        /// Writing true sets CheckBoxVisibility to BeforeText and false sets it to None. Reading
        /// counts any value other than None as shown.
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                return getShowCheckbox(DevElement);
            }
            set
            {
                setShowCheckbox(DevElement, value);
            }
        }

        public bool ShowAsRadio
        {
            get
            {
                return getShowAsRadio(DevElement);
            }
            set
            {
                setShowAsRadio(DevElement, value);
            }
        }

        /// <summary>
        /// Maps to GroupIndex of a check item. Negative values are clamped, so setting -3 stores 0.
        /// </summary>
        public int RadioGroup
        {
            get
            {
                return getRadioGroup(DevElement);
            }
            set
            {
                setRadioGroup(DevElement, value);
            }
        }

        /// <summary>
        /// For an edit item, reading returns -1 if the cast fails. Any other kind keeps the
        /// fallback delegate and reads 0.
        /// </summary>
        public int EditWidth
        {
            get
            {
                return getEditWidth(DevElement);
            }
            set
            {
                setEditWidth(DevElement, value);
            }
        }

        public int EditHeight
        {
            get
            {
                return getEditHeight(DevElement);
            }
            set
            {
                setEditHeight(DevElement, value);
            }
        }

        /// <summary>
        /// Plain stored values with -1 as the initial value. They are not forwarded to DevElement
        /// by this class.
        /// </summary>
        internal int ItemWidth { get; set; } = -1;

        internal int ItemHeight { get; set; } = -1;

        /// <summary>
        /// Not forwarded to DevElement either. -1 is the initial value.
        /// </summary>
        public int TextColumnWidth { get; set; } = -1;

        public int PictureColumnWidth { get; set; } = -1;

        /// <summary>
        /// Set once by a constructor and passed as the argument to every property delegate.
        /// </summary>
        public object DevElement { get; private set; }

        /// <summary>
        /// For a bar item, setting the style writes RibbonStyle and also every link's
        /// UserRibbonStyle. For an item link, only that link's UserRibbonStyle changes.
        /// </summary>
        public RibbonStyle Style
        {
            get
            {
                return getRibbonStyle(DevElement);
            }

            set
            {
                setRibbonStyle(DevElement, value);
            }
        }

        /// <summary>
        /// Has a public setter, so callers can overwrite the kind chosen by the constructor.
        /// </summary>
        public RibbonType Type { get; set; }


        /// <summary>
        /// Only BarButtonItem elements replace these delegates. Other kinds read Default and ignore
        /// writes.
        /// </summary>
        public RibbonButtonStyle ButtonStyle
        {
            get
            {
                return getRibbonButtonStyle(DevElement);
            }

            set
            {
                setRibbonButtonStyle(DevElement, value);
            }
        }

        #endregion

        #region Function delegates

        /// <summary>
        /// Every delegate takes the wrapped element as object so that one field type serves all
        /// constructors. Implementations cast with as or is and fall back when the cast fails.
        /// </summary>
        private delegate string GetStringProperty(object obj);
        /// <summary>
        /// Initializers are fallbacks that ignore their arguments. They stay in force for any
        /// delegate the chosen constructor does not replace.
        /// </summary>
        private readonly GetStringProperty getIdent = (dummy) =>
        {
            return "";
        };

        private delegate void SetStringProperty(object obj, string value);
        private readonly GetStringProperty getCaption = (dummy) =>
        {
            return "";
        };
        private readonly SetStringProperty setCaption = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetStringProperty getEditName = (dummy) =>
        {
            return "";
        };
        private readonly SetStringProperty setEditName = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetStringProperty getCustomCaption = (dummy) =>
        {
            return "";
        };
        private readonly SetStringProperty setCustomCaption = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetStringProperty getShortcutDescription = (dummy) =>
        {
            return "";
        };
        private readonly SetStringProperty setShortcutDescription = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetStringProperty getTextID = (dummy) =>
        {
            return "";
        };
        private readonly SetStringProperty setTextID = (dummy, dummyValue) =>
        {
            return;
        };

        private delegate bool GetBoolProperty(object obj);
        private readonly GetBoolProperty getChecked = (dummy) =>
        {
            return false;
        };
        private delegate void SetBoolProperty(object obj, bool value);
        private readonly SetBoolProperty setChecked = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetBoolProperty getBeginGroup = (dummy) =>
        {
            return false;
        };
        private readonly SetBoolProperty setBeginGroup = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetBoolProperty getEnabled = (dummy) =>
        {
            return false;
        };
        private readonly SetBoolProperty setEnabled = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetBoolProperty getShowCheckbox = (dummy) =>
        {
            return false;
        };
        private readonly SetBoolProperty setShowCheckbox = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetBoolProperty getShowAsRadio = (dummy) =>
        {
            return false;
        };
        private readonly SetBoolProperty setShowAsRadio = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetBoolProperty getVisible = (dummy) =>
        {
            return false;
        };
        private readonly SetBoolProperty setVisible = (dummy, dummyValue) =>
        {
            return;
        };


        private readonly GetBoolProperty getHasImage = (dummy) =>
        {
            return false;
        };

        private delegate int GetIntProperty(object obj);
        private readonly GetIntProperty getRadioGroup = (dummy) =>
        {
            return 0;
        };
        private delegate void SetIntProperty(object obj, int value);
        private readonly SetIntProperty setRadioGroup = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetIntProperty getEditWidth = (dummy) =>
        {
            return 0;
        };
        private readonly SetIntProperty setEditWidth = (dummy, dummyValue) =>
        {
            return;
        };

        private readonly GetIntProperty getEditHeight = (dummy) =>
        {
            return 0;
        };
        private readonly SetIntProperty setEditHeight = (dummy, dummyValue) =>
        {
            return;
        };

        private delegate RibbonStyle GetRibbonStyleProperty(object obj);
        private readonly GetRibbonStyleProperty getRibbonStyle = (dummy) =>
        {
            return RibbonStyle.Default;
        };
        private delegate void SetRibbonStyleProperty(object obj, RibbonStyle value);
        private readonly SetRibbonStyleProperty setRibbonStyle = (dummy, dummyValue) =>
        {
            return;
        };

        private delegate RibbonButtonStyle GetRibbonButtonStyleProperty(object obj);
        private readonly GetRibbonButtonStyleProperty getRibbonButtonStyle = (dummy) =>
        {
            return RibbonButtonStyle.Default;
        };
        private delegate void SetRibbonButtonStyleProperty(object obj, RibbonButtonStyle value);
        private readonly SetRibbonButtonStyleProperty setRibbonButtonStyle = (dummy, dummyValue) =>
        {
            return;
        };
        #endregion

        #region Constructors

        /// <summary>
        /// A page supports Ident, Caption and Visible only. Visible reads true if DevElement is not
        /// a RibbonPage.
        /// </summary>
        public RibbonElement(DevExpress.XtraBars.Ribbon.RibbonPage page)
        {
            DevElement = page;
            Type = RibbonType.RibbonPage;
            // These delegates are assigned in the constructor because field initializers cannot
            // refer to this. The readonly fields permit assignment here.
            getIdent = (p) =>
            {
                return (p as DevExpress.XtraBars.Ribbon.RibbonPage)?.Name;
            };
            getCaption = (p) =>
            {
                return (p as DevExpress.XtraBars.Ribbon.RibbonPage)?.Text;
            };
            setCaption = (p, caption) =>
            {
                if (p is DevExpress.XtraBars.Ribbon.RibbonPage)
                {
                    ((DevExpress.XtraBars.Ribbon.RibbonPage)p).Text = caption;
                }
            };
            getVisible = (p) => { return (p as DevExpress.XtraBars.Ribbon.RibbonPage)?.Visible ?? true; };
            setVisible = (p, visible) =>
            {
                if (p is DevExpress.XtraBars.Ribbon.RibbonPage)
                {
                    ((DevExpress.XtraBars.Ribbon.RibbonPage)p).Visible = visible;
                }
            };
        }

        /// <summary>
        /// A page group adds Enabled to the Ident, Caption and Visible support of a page.
        /// </summary>
        public RibbonElement(DevExpress.XtraBars.Ribbon.RibbonPageGroup pageGroup)
        {
            DevElement = pageGroup;
            Type = RibbonType.RibbonPageGroup;
            getIdent = (group) =>
            {
                return (group as DevExpress.XtraBars.Ribbon.RibbonPageGroup)?.Name;
            };
            getCaption = (group) =>
            {
                return (group as DevExpress.XtraBars.Ribbon.RibbonPageGroup)?.Text;
            };
            setCaption = (g, caption) =>
            {
                if (g is DevExpress.XtraBars.Ribbon.RibbonPageGroup)
                {
                    ((DevExpress.XtraBars.Ribbon.RibbonPageGroup)g).Text = caption;
                }
            };
            // Reads true when DevElement is not a RibbonPageGroup.
            getEnabled = delegate (object group)
            {
                DevExpress.XtraBars.Ribbon.RibbonPageGroup rpg = group as DevExpress.XtraBars.Ribbon.RibbonPageGroup;
                return rpg?.Enabled ?? true;
            };
            // After setting the group's Enabled, this loops over the group's links and updates
            // each item's image. Items that are not registered in RibbonAndStatusBar are skipped.
            setEnabled = delegate (object g, bool enabled)
            {
                if (g is DevExpress.XtraBars.Ribbon.RibbonPageGroup)
                {
                    (g as DevExpress.XtraBars.Ribbon.RibbonPageGroup ).Enabled = enabled;
                    // The loop stops entirely at the first link whose Item is null; links after it
                    // are not processed.
                    foreach (DevExpress.XtraBars.BarItemLink biL in ((DevExpress.XtraBars.Ribbon.RibbonPageGroup)g).ItemLinks)
                    {
                        var bi = biL.Item;
                        if (bi == null)
                        {
                            break;
                        }
                        // The null-conditional operator means that when RibbonAndStatusBar is
                        // unset, no images are changed.
                        if (this.RibbonAndStatusBar?[bi.Name] != null)
                        {
                            // Disabling the group gives every item its disabled image. Re-enabling
                            // passes each item's own Enabled value, so an item that is still
                            // disabled keeps its disabled image while the others get their regular
                            // image back.
                            if (!enabled)
                                this.SetEnabledDiasabledImageForBarItem(enabled, bi);
                            else
                                this.SetEnabledDiasabledImageForBarItem(bi.Enabled, bi);
                        }
                    }
                }
            };
            getVisible = (p) => { return (p as DevExpress.XtraBars.Ribbon.RibbonPageGroup)?.Visible ?? true; };
            setVisible = (p, visible) =>
            {
                if (p is DevExpress.XtraBars.Ribbon.RibbonPageGroup)
                {
                    ((DevExpress.XtraBars.Ribbon.RibbonPageGroup)p).Visible = visible;
                }
            };
        }

        /// <summary>
        /// Delegates shared by all bar items are assigned first. The if blocks below then add
        /// delegates for the specific item class.
        /// </summary>
        public RibbonElement(DevExpress.XtraBars.BarItem item)
        {
            DevElement = item;
            getIdent = (bItem) =>
            {
                return (bItem as DevExpress.XtraBars.BarItem)?.Name;
            };
            getCaption = (bItem) =>
            {
                return (bItem as DevExpress.XtraBars.BarItem)?.Caption;
            };
            // Each link's Caption is updated along with the item's, so links carrying their own
            // caption show the new text too.
            setCaption = (bItem, caption) =>
            {
                if (bItem is DevExpress.XtraBars.BarItem)
                {
                    DevExpress.XtraBars.BarItem item1 = bItem as DevExpress.XtraBars.BarItem;
                    item1.Caption = caption;
                    foreach (DevExpress.XtraBars.BarItemLink biL in item1.Links)
                    {
                        biL.Caption = caption;
                    }
                }
            };
            getShortcutDescription = (bItem) =>
            {
                return (bItem as DevExpress.XtraBars.BarItem)?.ShortcutKeyDisplayString;
            };
            setShortcutDescription = (bItem, description) =>
            {
                if (bItem is DevExpress.XtraBars.BarItem)
                {
                    ((DevExpress.XtraBars.BarItem)bItem).ShortcutKeyDisplayString = description;
                }
            };
            getRibbonStyle = (bItem) => { return (bItem is DevExpress.XtraBars.BarItem) ? ((DevExpress.XtraBars.BarItem)bItem).RibbonStyle : RibbonStyle.Default; };
            setRibbonStyle = (bItem, style) =>
            {
                if (bItem is DevExpress.XtraBars.BarItem)
                {
                    DevExpress.XtraBars.BarItem item1 = bItem as DevExpress.XtraBars.BarItem;
                    item1.RibbonStyle = style;
                    foreach (DevExpress.XtraBars.BarItemLink biL in item1.Links)
                    {
                        biL.UserRibbonStyle = style;
                    }
                }
            };
            // The null-conditional chain makes a non-BarItem element read false rather than throw.
            getHasImage = (bItem) =>
            {
                DevExpress.XtraBars.BarItem item2 = bItem as DevExpress.XtraBars.BarItem;
                return ((item2?.ImageOptions?.HasImage == true) ||
                        (item2?.ImageOptions?.HasLargeImage == true) ||
                        (item2?.ImageOptions?.HasSvgImage == true));
            };

            getEnabled = (bItem) => { return (bItem as DevExpress.XtraBars.BarItem)?.Enabled ?? true; };
            // Sets Enabled, applies the matching image, then mirrors the state onto the item's
            // Quick Access Toolbar copy, found by its name. RibbonAndStatusBar is dereferenced
            // here without a null check, so it must be assigned before Enabled is written on a bar
            // item.
            setEnabled = (bItem, enabled) =>
            {
                if (bItem is DevExpress.XtraBars.BarItem)
                {
                    (bItem as DevExpress.XtraBars.BarItem).Enabled = enabled;
                    this.SetEnabledDiasabledImageForBarItem(enabled, bItem as DevExpress.XtraBars.BarItem);
                    var qati = this.RibbonAndStatusBar.GetQatItem((bItem as DevExpress.XtraBars.BarItem));
                    if (qati != null)
                    {
                        var r = this.RibbonAndStatusBar[qati.Name];
                        if (r != null)
                            r.Enabled = enabled;
                    }
                }
            };
            // Example: if an item has two hidden links and a visible toolbar copy registered by
            // name, the result is true from the copy. With no visible link and no copy, the result
            // is false.
            getVisible = (bItem) =>
            {
                var bitem = bItem as DevExpress.XtraBars.BarItem;
                if (bitem != null)
                {
                    foreach (DevExpress.XtraBars.BarItemLink il in bitem.Links)
                    {
                        if (il.Visible)
                        {
                            return true;
                        }
                    }
                    var qati = this.RibbonAndStatusBar?.GetQatItem((bItem as DevExpress.XtraBars.BarItem));
                    if (qati != null)
                    {
                        var r = this.RibbonAndStatusBar[qati.Name];
                        if (r != null)
                            return r.Visible;
                    }
                }
                return false;
            }; ;
            // Only the item's links are changed. The toolbar copy read by the getter is left as it
            // is.
            setVisible = (bItem, visible) =>
            {
                var bitem = bItem as DevExpress.XtraBars.BarItem;
                if (bitem != null)
                {
                    foreach (DevExpress.XtraBars.BarItemLink il in bitem.Links)
                    {
                        il.Visible = visible;
                    }
                }
            };

            // The kind checks are separate if statements, so a later match overwrites Type. An
            // item that matches none keeps RibbonType's default value.
            if (item is DevExpress.XtraBars.BarCheckItem)
            {
                Type = RibbonType.RibbonCheckButton;
                // Reads false when DevElement is not a BarCheckItem.
                getChecked = (bItem) =>
                {
                    return (bItem as DevExpress.XtraBars.BarCheckItem)?.Checked ?? false;
                };
                setChecked = (bItem, checkVal) =>
                {
                    if (bItem is DevExpress.XtraBars.BarCheckItem)
                    {
                        ((DevExpress.XtraBars.BarCheckItem)bItem).Checked = checkVal;
                    }
                };
                getRadioGroup = (bItem) =>
                {
                    return (bItem as DevExpress.XtraBars.BarCheckItem)?.GroupIndex ?? 0;
                };
                setRadioGroup = (bItem, groupIndex) =>
                {
                    if (bItem is DevExpress.XtraBars.BarCheckItem)
                    {
                        ((DevExpress.XtraBars.BarCheckItem)bItem).GroupIndex = groupIndex < 0 ? 0 : groupIndex;
                    }
                };
                getShowCheckbox = (bItem) =>
                {
                    return ((bItem as DevExpress.XtraBars.BarCheckItem)?.CheckBoxVisibility ?? DevExpress.XtraBars.CheckBoxVisibility.None) != DevExpress.XtraBars.CheckBoxVisibility.None;
                };
                setShowCheckbox = (bItem, showCheck) =>
                {
                    if (bItem is DevExpress.XtraBars.BarCheckItem)
                    {
                        ((DevExpress.XtraBars.BarCheckItem)bItem).CheckBoxVisibility = showCheck ? DevExpress.XtraBars.CheckBoxVisibility.BeforeText : DevExpress.XtraBars.CheckBoxVisibility.None;
                    }
                };
                getShowAsRadio = (bItem) =>
                {
                    // When the cast fails, null compares unequal to Radio, so the result is false.
                    return (bItem as DevExpress.XtraBars.BarCheckItem)?.CheckStyle != DevExpress.XtraBars.BarCheckStyles.Radio ? false : true;
                };
                setShowAsRadio = (bItem, showAsRadio) =>
                {
                    if (bItem is DevExpress.XtraBars.BarCheckItem)
                    {
                        ((DevExpress.XtraBars.BarCheckItem)bItem).CheckStyle = showAsRadio ? DevExpress.XtraBars.BarCheckStyles.Radio : DevExpress.XtraBars.BarCheckStyles.Standard;
                    }
                }; ;
            }

            // Only button items get ButtonStyle support. Other bar items keep the Default
            // fallback.
            if (item is DevExpress.XtraBars.BarButtonItem)
            {
                Type = RibbonType.RibbonButton;
                getRibbonButtonStyle = (bItem) =>
                {
                    DevExpress.XtraBars.BarButtonItem barButtonItem = bItem as DevExpress.XtraBars.BarButtonItem;
                    return (barButtonItem == null) ? RibbonButtonStyle.Default : barButtonItem.ButtonStyle;
                };
                setRibbonButtonStyle = (bItem, buttonStyle) =>
                {
                    DevExpress.XtraBars.BarButtonItem barButtonItem = bItem as DevExpress.XtraBars.BarButtonItem;
                    if (barButtonItem != null)
                    {
                        barButtonItem.ButtonStyle = buttonStyle;
                    }
                };
            }
            // Button groups and sub items get a Type only; they have no extra delegates.
            if (item is DevExpress.XtraBars.BarButtonGroup)
            {
                Type = RibbonType.RibbonButtonGroup;
            }

            if (item is DevExpress.XtraBars.BarSubItem)
            {
                Type = RibbonType.RibbonSubItem;
            }

            // Edit items add width, height and editor-name support. Their getters return -1 when
            // the cast fails.
            if (item is DevExpress.XtraBars.BarEditItem)
            {
                Type = RibbonType.RibbonEditItem;
                getEditHeight= (e) =>
                 {
                     return (e as DevExpress.XtraBars.BarEditItem)?.EditHeight ?? -1;
                 };
                setEditHeight = (e, val) =>
                 {
                     // Any exception thrown while assigning is discarded, leaving the previous
                     // height unchanged.
                     try
                     {
                         (e as DevExpress.XtraBars.BarEditItem).EditHeight = val;
                     }
                     catch (Exception)
                     {
                         // do nothing
                     }
                 };
                getEditWidth = (e) =>
                {
                    return (e as DevExpress.XtraBars.BarEditItem)?.EditWidth ?? -1;
                };
                setEditWidth = (e, val) =>
                {
                    // Same as the height setter: a failed assignment leaves the previous width
                    // unchanged.
                    try
                    {
                        (e as DevExpress.XtraBars.BarEditItem).EditWidth = val;
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                };
                // Returns null when the element has no Edit.
                getEditName = (bItem) =>
                 {
                     return (bItem as DevExpress.XtraBars.BarEditItem)?.Edit?.Name;
                 };
                setEditName = (bItem, editName) =>
                 {
                     DevExpress.XtraBars.BarEditItem item1 = bItem as DevExpress.XtraBars.BarEditItem;
                     if (item1?.Edit != null)
                     {
                         item1.Edit.Name = editName;
                     }
                 };
            }
        }

        /// <summary>
        /// Applies the regular or disabled SVG image to a bar item, keyed by the ImageIdentifier of
        /// the element registered under the item's Name. Nothing happens if no element is
        /// registered under that name.
        /// </summary>
        private void SetEnabledDiasabledImageForBarItem(bool enabled, DevExpress.XtraBars.BarItem bi)
        {
            RibbonElement re = this.RibbonAndStatusBar[bi.Name];
            if (re == null) { return; }
            Dictionary<string, DevExpress.Utils.Svg.SvgImage> tableForStatus;
            DevExpress.Utils.Svg.SvgImage img;
            // img is null when SvgTable has no Regular dictionary or that dictionary has no entry
            // for the identifier.
            img = (this.RibbonAndStatusBar.SvgTable.TryGetValue(StatusEnum.Regular, out tableForStatus)) ? (tableForStatus.TryGetValue(re.ImageIdentifier, out img) ? img : null) : null;
            // The disabled variant is only produced when a regular image exists. Without one, the
            // item's image is never touched.
            if (!enabled && img != null)
            {
                DevExpress.Utils.Svg.SvgImage dImg;
                dImg = (this.RibbonAndStatusBar.SvgTable.TryGetValue(StatusEnum.Disabled, out tableForStatus)) ? (tableForStatus.TryGetValue(re.ImageIdentifier, out dImg) ? dImg : null) : null;
                // If no disabled image is stored yet, one is derived from the regular image with
                // ChangeImageStyle and added to the Disabled dictionary, so later calls reuse it
                // instead of regenerating it.
                if (dImg == null)
                {
                    dImg = this.RibbonAndStatusBar.ChangeImageStyle(img);
                    this.RibbonAndStatusBar.SvgTable[StatusEnum.Disabled].Add(re.ImageIdentifier, dImg);
                }
                bi.ImageOptions.SvgImage = dImg;
            }
            else
            {
                // When enabling, the regular image replaces any disabled one applied earlier.
                if (img != null)
                    bi.ImageOptions.SvgImage = img;
            }
        }

        /// <summary>
        /// A popup menu supports Ident only. Every other property uses the fallbacks.
        /// </summary>
        public RibbonElement(DevExpress.XtraBars.PopupMenu popup)
        {
            DevElement = popup;
            Type = RibbonType.PopupMenu;
            getIdent = (popupM) =>
            {
                return (popupM as DevExpress.XtraBars.PopupMenu)?.Name;
            };
        }

        /// <summary>
        /// An item link has no Ident delegate, so Ident reads an empty string. Caption and Style
        /// act on the link's own user values, not on the shared item.
        /// </summary>
        public RibbonElement(DevExpress.XtraBars.BarItemLink barItemLink)
        {
            DevElement = barItemLink;
            Type = RibbonTypeConverter.GetRibbonType(barItemLink);
            getCaption = delegate (object bItem)
            {
                return (bItem as DevExpress.XtraBars.BarItemLink)?.UserCaption;
            };

            setCaption = delegate (object bItem, string caption)
            {
                if (bItem is DevExpress.XtraBars.BarItemLink)
                {
                    ((DevExpress.XtraBars.BarItemLink)bItem).UserCaption = caption;
                }
            };

            getRibbonStyle = delegate (object bItem)
            {
                return (bItem is DevExpress.XtraBars.BarItemLink) ? ((DevExpress.XtraBars.BarItemLink)bItem).UserRibbonStyle : RibbonStyle.Default;
            };
            setRibbonStyle = delegate (object bItem, RibbonStyle style)
            {
                if (bItem is DevExpress.XtraBars.BarItemLink)
                {
                    ((DevExpress.XtraBars.BarItemLink)bItem).UserRibbonStyle = style;
                }
            };
            // Reads true when DevElement is not a BarItemLink.
            getVisible = (bItem) => { return (bItem as DevExpress.XtraBars.BarItemLink)?.Visible ?? true; };
            setVisible = (bItem, visible) =>
            {
                if (bItem is DevExpress.XtraBars.BarItemLink)
                {
                    ((DevExpress.XtraBars.BarItemLink)bItem).Visible = visible;
                }
            };
        }

        /// <summary>
        /// Records the kind and the object without replacing any delegate. Every forwarded property
        /// then reads its fallback value and ignores writes.
        /// </summary>
        internal RibbonElement(RibbonType type, object item)
        {
            Type = type;
            DevElement = item;
        }

        #endregion

        #region Internal Properties
        /// <summary>
        /// Owning container, assigned after construction. It supplies the name indexer that returns
        /// RibbonElement, SvgTable, GetQatItem and ChangeImageStyle, all of which the enable and
        /// visibility delegates use.
        /// </summary>
        internal RibbonAndStatusBar RibbonAndStatusBar { get; set; }

        #endregion
    }
}
