/*
 * A GalriVia.URLGenerator, built from a language, a part number and two identifiers, is wrapped
 * here, and its properties are exposed as pass-throughs. GetWebLinksContextmenu creates five fixed
 * link items and keeps them in fields, then adds one item for each external link found in
 * WebLinks. _initContextmenuWebLinks enables or disables the five fixed items; it runs after the
 * menu is built and again whenever WebLinks or _AdminMode is set. Clicks resolve a target and pass
 * it to Process.Start, and every exception is swallowed. The finalizer detaches the fixed items'
 * click handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
namespace FluidTools
{
  public class WebLinksControl
  {
    private ToolStripMenuItem _tsmWlDocumentation;
    private ToolStripMenuItem _tsmWlDatasheet;
    private ToolStripMenuItem _tsmWlAccessories;
    private ToolStripMenuItem _tsmWlCad;
    private ToolStripMenuItem _tsmWlSpareparts;
    private ToolStripItem[] _tsWlExternalLinks;

    private GalriVia.URLGenerator _urlGen;


    private void _initContextmenuWebLinks()
    {
      try
      {
        // All five items are assigned together in GetWebLinksContextmenu, so this single test
        // tells whether a menu has been built yet. Before that, the setters that call this method
        // change nothing visible.
        if (_tsmWlDocumentation == null)
          return;

        // With WebLinks null every item stays enabled. Otherwise an item is enabled in admin mode
        // or when the generator reports its link type as available. For example, with WebLinks
        // set, _AdminMode false and Datasheet unavailable, only the Datasheet item is disabled.
        _tsmWlDocumentation.Enabled = WebLinks == null ? true : _AdminMode || _urlGen.IsWebLinkAvailable(GalriVia.URLGenerator.WebLinkType.Documentation);
        _tsmWlDatasheet.Enabled = WebLinks == null ? true : _AdminMode || _urlGen.IsWebLinkAvailable(GalriVia.URLGenerator.WebLinkType.Datasheet);
        _tsmWlAccessories.Enabled = WebLinks == null ? true : _AdminMode || _urlGen.IsWebLinkAvailable(GalriVia.URLGenerator.WebLinkType.Accessories);
        _tsmWlCad.Enabled = WebLinks == null ? true : _AdminMode || _urlGen.IsWebLinkAvailable(GalriVia.URLGenerator.WebLinkType.CAD);
        _tsmWlSpareparts.Enabled = WebLinks == null ? true : _AdminMode || _urlGen.IsWebLinkAvailable(GalriVia.URLGenerator.WebLinkType.Spareparts);
      }
      catch
      {
      }
    }

    /// <summary>
    /// PartNumber, ModelNr and CalendarWeek write straight through to the generator and do not
    /// refresh the enabled states.
    /// </summary>
    public string PartNumber
    {
      get { return _urlGen.PartNumber;}
      set { _urlGen.PartNumber = value; }
    }
    public string ModelNr
    {
      get { return _urlGen.ModelNr; }
      set { _urlGen.ModelNr = value;  }
    }
    public string CalendarWeek
    {
      get { return _urlGen.CalendarWeek; }
      set { _urlGen.CalendarWeek = value;  }
    }
    public bool _AdminMode
    {
      get { return _urlGen._AdminMode; }
      set { _urlGen._AdminMode = value;  _initContextmenuWebLinks();}
    }

    /// <summary>
    /// Each entry is read as a key at index 0 and a target at index 1; GetWebLinksContextmenu
    /// relies on that shape.
    /// </summary>
    public List<string[]> WebLinks
    {
      get { return _urlGen.WebLinks; }
      set { _urlGen.WebLinks = value; _initContextmenuWebLinks(); }
    }
    
    public WebLinksControl( string lang, string part_nr, string ident1, string ident2 )
    {
      _urlGen = new GalriVia.URLGenerator(lang, part_nr, ident1, ident2);
    }
    ~WebLinksControl()
    {
      try
      {
        if (_tsmWlDocumentation == null)
          return;

        // Delegates built from the same instance method compare equal, so these removals detach
        // exactly the handlers added in GetWebLinksContextmenu.
        _tsmWlDocumentation.Click -= new EventHandler(_tsmiWebLinkDocumentation_Click);
        _tsmWlDatasheet.Click -= new EventHandler(_tsmiWebLinkDatasheet_Click);
        _tsmWlAccessories.Click -= new EventHandler(_tsmiWebLinkAccessories_Click);
        _tsmWlCad.Click -= new EventHandler(_tsmiWebLinkCad_Click);
        _tsmWlSpareparts.Click -= new EventHandler(_tsmiWebLinkSpareparts_Click);
      }
      catch
      {
      }
    }
    /// <summary>
    /// Returns true only when GetURL yields a non-empty string and Process.Start does not throw. A
    /// null or empty URL, or any exception, gives false.
    /// </summary>
    public bool DoWebLinkClick(GalriVia.URLGenerator.WebLinkType linkType)
    {
      try
      {
        string link = _urlGen.GetURL(linkType);
        if (!string.IsNullOrEmpty(link))
        {
          Process.Start(link);
          return true;
        }
      }
      catch
      {
      }
      return false;
    }  
    /// <summary>
    /// Every call creates new items and overwrites the fields, so only the latest menu is refreshed
    /// and unhooked. If anything throws, an empty array is returned instead of a partial menu.
    /// </summary>
    public ToolStripItem[] GetWebLinksContextmenu()
    {
      try
      {
        _tsmWlDocumentation = new ToolStripMenuItem();
        _tsmWlDocumentation.Text = GalriVia.FTConst.WebLinkDocumentation;
        _tsmWlDocumentation.Click += new EventHandler(_tsmiWebLinkDocumentation_Click);
        _tsmWlDatasheet = new ToolStripMenuItem();
        _tsmWlDatasheet.Text = GalriVia.FTConst.WebLinkDatasheet;
        _tsmWlDatasheet.Click += new EventHandler(_tsmiWebLinkDatasheet_Click);
        _tsmWlAccessories = new ToolStripMenuItem();
        _tsmWlAccessories.Text = GalriVia.FTConst.WebLinkAccessories;
        _tsmWlAccessories.Click += new EventHandler(_tsmiWebLinkAccessories_Click);
        _tsmWlCad = new ToolStripMenuItem();
        _tsmWlCad.Text = GalriVia.FTConst.WebLinkCad;
        _tsmWlCad.Click += new EventHandler(_tsmiWebLinkCad_Click);
        _tsmWlSpareparts = new ToolStripMenuItem();
        _tsmWlSpareparts.Text = GalriVia.FTConst.WebLinkSpareParts;
        _tsmWlSpareparts.Click += new EventHandler(_tsmiWebLinkSpareparts_Click);

        List<ToolStripItem> list = new List<ToolStripItem>() {        
        _tsmWlDocumentation,
        _tsmWlDatasheet,
        _tsmWlAccessories,
        _tsmWlCad,
        _tsmWlSpareparts 
        };

        List<ToolStripItem> list_ext = new List<ToolStripItem>();
        if (WebLinks != null)
        {
          foreach (var entry in WebLinks)
          {
            var key = entry[0];
            // An entry whose key is null, or that has fewer than two elements, throws here, and
            // the catch then turns the whole result into an empty menu. For a key made of the
            // prefix followed by "Manual", the item text is "Manual" and its Tag holds entry[1].
            if (key.StartsWith(GalriVia.FTConst.EXTERNAL_WEBLINK_KEY_PREFIX) && !string.IsNullOrEmpty(entry[1]))
            {
              ToolStripMenuItem mi=new ToolStripMenuItem();
              mi.Tag = entry[1];
              mi.Text= key.Substring(GalriVia.FTConst.EXTERNAL_WEBLINK_KEY_PREFIX.Length);
              mi.Click += new EventHandler(_tsmiWebLink_Click);
              list_ext.Add(mi);
            }
          }
          // When WebLinks is null this block is skipped, and _tsWlExternalLinks keeps whatever the
          // previous call stored. A separator is added only when at least one external item
          // exists.
          _tsWlExternalLinks = list_ext.ToArray();
          if (_tsWlExternalLinks != null && _tsWlExternalLinks.Length > 0)
          {
            list.Add(new ToolStripSeparator());
          }
          list.AddRange(_tsWlExternalLinks);
        }
        // The items now exist, so their enabled states can be computed from the current WebLinks
        // and admin mode.
        _initContextmenuWebLinks();
        return list.ToArray();
      }
      catch
      {
      }
      return new ToolStripItem[0];
    }
    private void _tsmiWebLinkDocumentation_Click(object sender, EventArgs e)
    {
      DoWebLinkClick(GalriVia.URLGenerator.WebLinkType.Documentation);
    }
    private void _tsmiWebLinkDatasheet_Click(object sender, EventArgs e)
    {
      DoWebLinkClick(GalriVia.URLGenerator.WebLinkType.Datasheet);
    }
    private void _tsmiWebLinkAccessories_Click(object sender, EventArgs e)
    {
      DoWebLinkClick(GalriVia.URLGenerator.WebLinkType.Accessories);
    }
    private void _tsmiWebLinkCad_Click(object sender, EventArgs e)
    {
      DoWebLinkClick(GalriVia.URLGenerator.WebLinkType.CAD);
    }
    private void _tsmiWebLinkSpareparts_Click(object sender, EventArgs e)
    {
      DoWebLinkClick(GalriVia.URLGenerator.WebLinkType.Spareparts);
    }

    /// <summary>
    /// A Tag that is not a string is ignored.
    /// </summary>
    private void _tsmiWebLink_Click(object sender, EventArgs e)
    {
      try
      {
        if (sender is ToolStripMenuItem)
        {
          ToolStripMenuItem mi = (ToolStripMenuItem)sender;
          if (mi.Tag != null)
          {
            string url = mi.Tag as string;
            if (url != null)
            {
              try
              {
                // The target is first tried as a file path relative to the current directory. If a
                // file exists there, that full path is started. If it does not, or if GetFullPath
                // throws on characters found in URLs, the raw string is started instead.
                string full_path=Path.GetFullPath(url);
                if (full_path != null && File.Exists(full_path))
                {
                  Process.Start(full_path);
                  return;
                }
              }
              catch { }
              Process.Start(url);
            }
          }
        }
      }
      catch
      {
      }
    }

    // the names the dialogs and the drawing window use for these members
  }
}
