using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class DrawingView : Form
    {
        private bool HighlightEventObject(GalriVia.FTComponent.EventHandlerItem ev)
        {
            // только подсветка, надо определить, где искать объект в 1 или всем проекте

            FTProject prj = ParentWnd._f1456_(_fdac_);
            if (prj == null)
                return false;

            switch (ev._f520_)
            {
                case GalriVia.FTComponent.EventHandlerItem._f396a_._e1a4_: // designation

                    foreach (FTCircuit c in prj.circuit_tree)
                    {
                        string prefix = prj.circuit_tree._f4359_(c);

                        if (ev.obj.StartsWith(prefix) && ev.obj.LastIndexOf('.') == prefix.Length)
                        {
                            ShowCircuit(c);

                            string desig = ev.obj.Substring(prefix.Length + 1);
                            foreach (FTComponent comp in c.Components)
                                if (comp.designation == desig)
                                {
                                    comp.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                    break;
                                }

                            return true;
                        }
                    }
                    return false;

                case GalriVia.FTComponent.EventHandlerItem._f396a_._e1a5_: // circuit designation

                    foreach (FTCircuit c in prj.circuit_tree)
                    {
                        string prefix = prj.circuit_tree._f4359_(c);
                        if (ev.obj == prefix)
                        {
                            ShowCircuit(c);

                            return true;
                        }
                    }
                    return false;
            }
            return false;
        }

        private void OpenCompPropsDlg(GalriVia.FTComponent c)
        {
            ParentWnd.SuspendBackgroundWorkers();

            SharedResources.DebugLog("SetCapture", false);
            SetCapture(false);

            SharedResources.DebugLog("OpenCompPropsDlg", false);
            // здесь важна не производительность, но точность. если позже отменим действия, которые повлияли на идентификатор базы данных, то ошибка в окне свойств
            try
            {
                _f1066_ = true;
                SharedResources.DebugLog("UpdateTextLinks start", false);
                if (_fdac_.Changed && !c._f35c2_ && c.attached_object == null)
                {
                    GalriVia.FTCircuit.UpdateTextLinks(_fdac_, ParentWnd._f1456_(_fdac_), ParentWnd._f132f_);
                }
                SharedResources.DebugLog("UpdateTextLinks end", false);
            }
            catch
            {
            }
            finally
            {
                _f1066_ = false;
            }

            ParentWnd.OpenCompPropsDlg(_fdac_, c, this);
        }

        private void OpenConnectorPropsDlg(GalriVia.FTConnector con)
        {
            ParentWnd._f1067_(_fdac_, con);
        }

        private bool AddNewWires()
        {
            try
            {
                MainFrame.UserOptions wdata = ParentWnd._f1aa9_;
                FTLine[] added_lines = _fdac_.AutoConnectComponents(wdata._f2310_, wdata._f2311_, wdata._f2312_, wdata._f2313_,
                        wdata._f2597_, wdata._f2598_, wdata._f2599_, wdata._f259a_, wdata._f259b_, wdata._f259c_);
                if (added_lines != null && added_lines.Length != 0)
                {
                    foreach (FTLine l in added_lines)
                    {
                        l.GraphProps.color = ParentWnd._f1aa9_._f22ee_;
                        l.GraphProps.thickness = ParentWnd._f1aa9_._f22ec_;
                        l.GraphProps.style = ParentWnd._f1aa9_._f22ed_;
                        l.GraphProps._f3527_ = ParentWnd._f1aa9_._f22f1_;
                        l.GraphProps._f3528_ = ParentWnd._f1aa9_._f22f2_;
                        l.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer;

                        DesignateConnectedLines(l.connector, null);
                    }
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }



        public List<FTCircuit> _f1069_(List<FTComponent> inserted_comps, ref FTProject _f2f20_)
        {
            List<FTCircuit> added_circuits = new List<FTCircuit>();

            try
            {
                return added_circuits;
            }
            catch
            {
            }
            return added_circuits;
        }




        private bool NavigateToLink(bool open_web_link)
        {
            // здесь  FTComponent.ID - проект должен быть постоянным

            try
            {
                string[] links = _fe18_.Split(";".ToCharArray());
                if (links.Length > 1)
                {
                    List<SelectLinkTargetDialog.LinkTarget> items = new List<SelectLinkTargetDialog.LinkTarget>();
                    foreach (string str in links)
                    {
                        long id;
                        if (long.TryParse(str.Substring(1), out id))
                        {
                            FTProject prj = null;
                            FTCircuit circuit = _fdac_;
                            FTObject obj = _fdac_._f2fe1_(id);
                            if (obj == null)
                            {
                                prj = ParentWnd._f1456_(_fdac_);
                                if (prj != null)
                                    obj = prj._f2fe1_(id, out circuit);
                            }
                            if (obj != null)
                            {
                                if (obj is FTComponent)
                                {
                                    FTComponent c = (FTComponent)obj;
                                    items.Add(new SelectLinkTargetDialog.LinkTarget(c.GetBitmap(null, 64, 64, 1.0), c.designation, c.DKI.description));
                                }
                                if (obj is FTConnector)
                                {
                                    FTConnector connector = (FTConnector)obj;
                                    if (connector.component != null)
                                    {
                                        items.Add(new SelectLinkTargetDialog.LinkTarget(connector.component.GetBitmap(null, 64, 64, 1.0), connector.designation, connector.component.DKI.description));
                                    }
                                }
                            }
                        }
                    }

                    if (items.Count > 0)
                    {
                        SelectLinkTargetDialog dlg = new SelectLinkTargetDialog(items);
                        DialogResult res = dlg.ShowDialog();
                        try
                        {
                            foreach (SelectLinkTargetDialog.LinkTarget item in items)
                            {
                                item.bmp.Dispose();
                            }
                        }
                        catch
                        {
                        }
                        if (res == DialogResult.OK)
                        {
                            links[0] = links[dlg.SelectedTargetIndex];
                        }
                        else
                        {
                            return true;
                        }
                    }
                }

                if (links.Length != 0)
                {
                    long link;
                    if (long.TryParse(links[0].Substring(1), out link))
                    {
                        FTProject prj = null;
                        FTCircuit circuit = _fdac_;
                        FTObject obj = _fdac_._f2fe1_(link);
                        if (obj == null)
                        {
                            prj = ParentWnd._f1456_(_fdac_);
                            if (prj != null)
                                obj = prj._f2fe1_(link, out circuit);
                        }
                        if (obj != null)
                        {
                            if (obj is FTComponent)
                            {
                                FTComponent t = (FTComponent)obj;
                                bool navigated = false;

                                try
                                {
                                    if (open_web_link && _fe1a_ != null)
                                    {
                                        string full_dir = _fdac_._f2efc_(ParentWnd._f1456_(_fdac_));
                                        string url = t.GetValueForPropertyString(full_dir, _fe1a_);
                                        if (!string.IsNullOrEmpty(url))
                                        {
                                            navigated = true;
                                            try
                                            {
                                                string loc_file = Path.GetFullPath(url);
                                                if (File.Exists(loc_file))
                                                {
                                                    url = loc_file;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            System.Diagnostics.Process.Start(url);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                if (!navigated)
                                    ParentWnd._f2dc_(t);

                                ApplyCursor(Cursors.Default);
                                _fdac_._f3012_();
                                return true;
                            }
                            else
                            if (obj is FTConnector)
                            {
                                FTConnector con = (FTConnector)obj;
                                ParentWnd.FocusConnector(con);

                                ApplyCursor(Cursors.Default);
                                _fdac_._f3012_();
                                return true;
                            }
                            else
                            if (obj is FTLine)
                            {
                                FTLine l = (FTLine)obj;
                                bool navigated = false;

                                try
                                {
                                    if (open_web_link && _fe1a_ != null)
                                    {
                                        string full_dir = _fdac_._f2efc_(ParentWnd._f1456_(_fdac_));
                                        string url = l.GetValueForPropertyString(full_dir, _fe1a_);
                                        if (!string.IsNullOrEmpty(url))
                                        {
                                            navigated = true;
                                            try
                                            {
                                                string loc_file = Path.GetFullPath(url);
                                                if(File.Exists(loc_file))
                                                {
                                                    url = loc_file;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            System.Diagnostics.Process.Start(url);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                if (!navigated)
                                    ParentWnd.FocusLine(l);

                                ApplyCursor(Cursors.Default);
                                _fdac_._f3012_();
                                return true;
                            }
                        }
                        else
                        {
                            if (_fdac_.ID == link)
                            {
                                return true;
                            }
                            if (prj != null)
                            {
                                FTCircuit c = prj.FindCircuit(link);
                                if (c != null)
                                {
                                    ParentWnd.ShowCircuitWindow(c, -1, true);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        private bool ReverseLinkedLines(bool checkOnly = false)
        {
            try
            {
                if (_fe18_ == null)
                    return false;

                string[] links = _fe18_.Split(";".ToCharArray());
                if (links.Length != 0)
                {
                    HashSet<FTCircuit> to_change = new HashSet<FTCircuit>();
                    foreach (string str in links)
                    {
                        long id;
                        if (long.TryParse(str.Substring(1), out id))
                        {
                            FTProject prj = null;
                            FTCircuit circuit = _fdac_;
                            FTLine l = _fdac_._ff5a_(id);
                            if (l == null)
                            {
                                prj = ParentWnd._f1456_(_fdac_);
                                if (prj != null)
                                    l = prj._ff5a_(id, out circuit);
                            }
                            if (l != null)
                            {
                                if (checkOnly)
                                {
                                    return true;
                                }
                                if (!to_change.Contains(circuit))
                                {
                                    to_change.Add(circuit);
                                    circuit._f2fb2_(true);
                                }
                                if (l.IsFluid)
                                {
                                    l.GraphProps._f351f_ = !l.GraphProps._f351f_;
                                }
                                else
                                {
                                    l.Wire.Reverse();
                                }
                            }
                        }
                    }
                    if (checkOnly)
                    {
                        return false;
                    }
                    if (to_change.Count > 0)
                    {
                        if (!to_change.Contains(_fdac_))
                        {
                            _fdac_._f2fb2_(true);
                        }
                        _fdac_._f3009_("~ActionEditProperties", true, false, -1, false, false);
                        foreach (FTCircuit c in to_change)
                        {
                            if (c != _fdac_)
                            {
                                c._f3009_("~ActionEditProperties", true, false, _fdac_._f3011_, false, false);
                            }
                            FTProject prj = ParentWnd._f1456_(c);
                            if (prj != null)
                            {
                                prj.SetChangedFlag(c);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            ParentWnd._f1aeb_();
            return false;
        }

        private void HighlightLinkedObjects(bool reset_highlight)
        {
            try
            {
                string[] links = _fe18_.Split(";".ToCharArray());
                if (links.Length != 0)
                {
                    if (reset_highlight)
                    {
                        if (ParentWnd._f1a5f_ != null)
                        {
                            foreach (FTCircuit c in ParentWnd._f1a5f_.GetAllCircuits())
                            {
                                c._f2fb3_(false);
                            }
                        }
                        else
                        {
                            _fdac_._f2fb3_(false);
                        }
                    }
                    foreach (string str in links)
                    {
                        long id;
                        if (long.TryParse(str.Substring(1), out id))
                        {
                            FTProject prj = null;
                            FTCircuit circuit = _fdac_;
                            FTObject obj = _fdac_._f2fe1_(id);
                            if (obj == null)
                            {
                                prj = ParentWnd._f1456_(_fdac_);
                                if (prj != null)
                                    obj = prj._f2fe1_(id, out circuit);
                            }
                            if (obj != null)
                            {
                                if (obj is FTComponent)
                                {
                                    FTComponent c = (FTComponent)obj;
                                    c.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                }
                                else
                                if (obj is FTConnector)
                                {
                                    FTConnector con = (FTConnector)obj;
                                    con.GraphProps._f352f_(GalriVia.FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted);
                                }
                                else
                                if (obj is FTLine)
                                {
                                    FTLine l = (FTLine)obj;
                                    l.GraphProps._f352f_(GalriVia.FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private void SelectLinkedObjects()
        {
            try
            {
                string[] links = _fe18_.Split(";".ToCharArray());
                if (links.Length != 0)
                {
                    if (ParentWnd._f1a5f_ != null)
                    {
                        foreach (FTCircuit c in ParentWnd._f1a5f_.GetAllCircuits())
                        {
                            c._f2fb3_(false);
                            if (c != _fdac_)
                            {
                                c._ff61_();
                            }
                        }
                    }
                    else
                    {
                        HighlightLinkedObjects(true);
                        return;
                    }
                    foreach (string str in links)
                    {
                        long id;
                        if (long.TryParse(str.Substring(1), out id))
                        {
                            FTProject prj = null;
                            FTCircuit circuit = _fdac_;
                            FTObject obj = _fdac_._f2fe1_(id);
                            if (obj == null)
                            {
                                prj = ParentWnd._f1456_(_fdac_);
                                if (prj != null)
                                    obj = prj._f2fe1_(id, out circuit);
                            }
                            if (obj != null)
                            {
                                if (circuit != _fdac_)
                                {
                                    circuit.SetChangedFlag();
                                    if (obj is FTComponent)
                                    {
                                        FTComponent c = (FTComponent)obj;
                                        c._f353b_(GalriVia.FTComponent.ComponentGraphics.DrawState.Selected, GalriVia.FTCircuit.SelectionFilterTypes.All, false, 0, false);
                                    }
                                    else
                                    if (obj is FTLine)
                                    {
                                        FTLine l = (FTLine)obj;
                                        l.SelectObject();
                                    }
                                }
                                else
                                {
                                    if (obj is FTComponent)
                                    {
                                        FTComponent c = (FTComponent)obj;
                                        c.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted);
                                    }
                                    else
                                    if (obj is FTConnector)
                                    {
                                        FTConnector con = (FTConnector)obj;
                                        con.GraphProps._f352f_(GalriVia.FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted);
                                    }
                                    else
                                    if (obj is FTLine)
                                    {
                                        FTLine l = (FTLine)obj;
                                        l.GraphProps._f352f_(GalriVia.FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch
            {
            }
        }
    }
}
