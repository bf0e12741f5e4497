/*
 * Answers selection and visibility queries over the circuit's Components and builds a deep copy of
 * that collection. Most query methods walk Components in order, keep the items that pass a filter
 * on draw state, grouping, attachment or layer, and stop early once a positive max is reached. A
 * max of zero or less means no limit, and the parameterless overloads pass -1. TidyLooseLineEnds
 * changes Components in place and restarts its scan after each removal. Clone copies every
 * component, redirects references between the copies through the _f358d_ link it expects each
 * original to carry to its copy, optionally remaps stored IDs, and finally clears those links on
 * the copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalriVia
{ 
    public partial class FTCircuit
    {
        /// <summary>
        /// True when at least one component sits on a layer above 0. Any exception during the scan,
        /// including the one a null Components raises in foreach, is swallowed and gives false.
        /// </summary>
        public bool _f3309_
        {
            get
            {
                try
                {
                    foreach (FTComponent com in Components)
                    {
                        // Layer 0 and negative layers do not count; the scan returns at the first
                        // component on layer 1 or higher.
                        if (com.GraphProps.layer > 0)
                            return true;
                    }
                }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// True when a single component has a non-null _f3a3c_ whose _f3964_ is true and its own
        /// _f39c3_ is also true. Unlike _f3309_, a null Components is tested explicitly, and any
        /// other error still gives false.
        /// </summary>
        public bool _f330a_
        {
            get
            {
                try
                {
                    if (Components != null)
                    {
                        foreach (FTComponent com in Components)
                        {
                            if (com._f3a3c_ != null && com._f3a3c_._f3964_ && com._f39c3_)
                                return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Collects connectors in the Selected state, in component order and then in the order
        /// GetAllConnectors yields them. Components.Count is read before the try, so a null
        /// Components throws out of this method. Later errors are swallowed, and the method returns
        /// the connectors found up to that point.
        /// </summary>
        public List<FTConnector> GetSelectedConnectors(int max)
        {
            List<FTConnector> connectors = new List<FTConnector>(Components.Count);

            try
            {
                // One list is made here and passed to every GetAllConnectors call in the loop,
                // rather than a new one per component.
                List<FTConnector> list = new List<FTConnector>();

                foreach (FTComponent com in Components)
                {
                    foreach (FTConnector c in com.GetAllConnectors(list))
                    {
                        if (c.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected)
                        {
                            connectors.Add(c);
                            // With max = 1, the result holds at most one item, which is how
                            // HasSelection uses it as a cheap "is anything selected" test.
                            if (max > 0 && connectors.Count >= max)
                            {
                                return connectors;
                            }
                        }
                    }
                }
            }
            catch { }

            return connectors;
        }
        /// <summary>
        /// -1 fails the max &gt; 0 test, so every selected connector is returned.
        /// </summary>
        public List<FTConnector> GetSelectedConnectors()
        {
            return GetSelectedConnectors(-1);
        }
        /// <summary>
        /// Returns components whose draw state is Selected and stops once max is reached when max
        /// is positive. There is no try here, so errors from Components or GraphProps reach the
        /// caller; HasSelection catches them. The result is bound to this circuit's basic_unit.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetSelectedComponents(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, this.basic_unit);

            foreach (FTComponent com in Components)
            {
                if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                {
                    found.Add(com);
                    if (max > 0 && found.Count >= max)
                    {
                        return found;
                    }
                }
            }

            return found;
        }
        /// <summary>
        /// Copies the full, unlimited selection and sorts it with AttachedConnectorYXComparer. If
        /// gathering or sorting throws, the copy is returned as it stands, which can be incomplete
        /// or unsorted.
        /// </summary>
        public List<FTConnector> GetSortedSelectedConnectors()
        {
            List<FTConnector> ret = new List<FTConnector>();
            try
            {
                foreach (FTConnector c in GetSelectedConnectors())
                {
                    ret.Add(c);
                }
                ret.Sort(new AttachedConnectorYXComparer());
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// -1 disables the early stop.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetSelectedComponents()
        {
            return GetSelectedComponents(-1);
        }
        /// <summary>
        /// Each query asks for at most one item, so the test stops at the first hit. Because of the
        /// || order, lines are checked only when no component is selected, and connectors only when
        /// neither a component nor a line is. An exception from any query gives false, including
        /// one from GetSelectedComponents, which has no handler of its own.
        /// </summary>
        public bool HasSelection()
        {
            try
            {
                return GetSelectedComponents(1).Count > 0 || GetSelectedLines(1).Count > 0 || GetSelectedConnectors(1).Count > 0;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Reaches lines only through connectors: a line counts when some connector's line field
        /// refers to it and the line's state is Selected. Nothing here removes a line that is
        /// reached more than once.
        /// </summary>
        public List<FTLine> GetSelectedLines(int max)
        {
            List<FTLine> lines = new List<FTLine>(Components.Count);

            try
            {
                List<FTConnector> list = new List<FTConnector>();
                foreach (FTComponent com in Components)
                {
                    foreach (FTConnector c in com.GetAllConnectors(list))
                    {
                        // Connectors without a line are skipped, and the connector's own state
                        // plays no part.
                        if (c.line != null && c.line.GraphProps.state == FTLine.LineGraphics.State.Selected)
                        {
                            lines.Add(c.line);
                            if (max > 0 && lines.Count >= max)
                            {
                                return lines;
                            }
                        }
                    }
                }
            }
            catch { }

            return lines;
        }
        /// <summary>
        /// Keeps components whose visible flag is set, whose layer lies in 0–255, and whose drawing
        /// layer is either an empty slot or visible. A component on layer 300 or -1 is skipped
        /// without touching DrawingLayers.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetVisibleComponents(int max)
        {
            try
            {
                FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
                foreach (FTComponent com in Components)
                {
                    if (com.GraphProps.visible)
                    {
                        int layer = com.GraphProps.layer;
                        // This range guard comes before indexing DrawingLayers.Layers. If that
                        // array is shorter than 256, an index past its end throws, the catch runs,
                        // and the results gathered so far are lost.
                        if (layer >= 0 && layer <= 255)
                        {
                            // A null slot counts as visible, so components on layers that have no
                            // entry are still returned.
                            if (DrawingLayers.Layers[layer] == null || DrawingLayers.Layers[layer].visible)
                            {
                                found.Add(com);
                                if (max > 0 && found.Count >= max)
                                {
                                    return found;
                                }
                            }
                        }
                    }
                }
                return found;
            }
            catch { }
            // After an error, the result is an empty collection made with the default constructor
            // rather than one bound to basic_unit.
            return new FTCircuit.ComponentList<FTComponent>();
        }
        /// <summary>
        /// -1 means every visible component is returned.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetVisibleComponents()
        {
            return GetVisibleComponents(-1);
        }
        /// <summary>
        /// Works in two phases. First, on components of type _e164_, each connector linked to a
        /// connector on the same component is disconnected. Second, a repeated scan removes loose
        /// LineEnd components and trims open connectors on components whose _f35d3_ is true.
        /// Returns true only when at least one component was removed from Components; trimming
        /// connectors alone leaves it false.
        /// </summary>
        public bool TidyLooseLineEnds()
        {
            List<FTConnector> list = new List<FTConnector>();

            // Dölj anslutningar som är slutpunkter
            foreach (FTComponent com in Components)
            {
                if (com.ClassType == FTObject.ObjectType._e164_)
                {
                    foreach (FTConnector f in com.GetAllConnectors(list))
                    {
                        // Only a connection whose far end belongs to the same component is
                        // dropped; connections to other components stay.
                        if (f.connection != null && f.connection.component == com)                        
                            f.Disconnect(); // Göm anslutning                        
                    }
                }
            }

            // Ta bort remsor med fri ände
            bool ret = false;
            // Each pass scans Components until it removes one component, then leaves the foreach
            // at once, because Components has just changed under the enumeration, and starts over.
            // A pass with no removal ends the loop, so n removals take n + 1 passes.
            while (true)
            {
                bool removed = false;
                foreach (FTComponent com in Components)
                {
                    // A LineEnd is read as having its two connectors at indexes 0 and 1 of its
                    // first layer. It is removed when both connections are null, when
                    // _f3304_(start, end) returns true, or when reading these connectors or
                    // calling _f3304_ throws.
                    if (com.ClassType == FTObject.ObjectType.LineEnd)
                    {
                        try
                        {
                            FTConnector start = com.GraphProps.Layers[0].LayerConnectors[0];
                            FTConnector end = com.GraphProps.Layers[0].LayerConnectors[1];
                            FTConnector startc = start.connection;
                            FTConnector endc = end.connection;
                            // Both ends free means the LineEnd joins nothing on either side.
                            if (startc == null && endc == null)
                            {
                                // A grouped line end is never removed here. The foreach breaks
                                // only after a removal, so the scan goes on past a grouped one.
                                if (com.GroupParent == null)
                                {
                                    Components.Remove(com); ret = true; removed = true;
                                }
                                if (removed) break;
                            }
                            else if (com._f3304_(start, end))
                            {
                                if (com.GroupParent == null)
                                {
                                    Components.Remove(com); ret = true; removed = true;
                                }
                                if (removed) break;
                            }
                        }
                        catch
                        {
                            // Any error while reading the connectors or inside _f3304_ also leads
                            // to removal, again only for an ungrouped LineEnd. A grouped one is
                            // left in place and the scan goes on.
                            if (com.GroupParent == null)
                            {
                                Components.Remove(com); ret = true; removed = true;
                            }
                            if (removed) break;
                        }
                    }
                    // Runs for every component the pass reaches without breaking, LineEnds
                    // included. Errors are swallowed so that one bad component does not end the
                    // pass. Components after a removal are trimmed on the next pass.
                    try
                    {
                        if (com._f35d3_)
                        {
                            bool again = true;
                            // When RemoveConnector returns true, the connector set may have changed, so
                            // enumeration starts again. The loop ends once no open connector owned
                            // by this component makes RemoveConnector return true.
                            while (again)
                            {
                                again = false;
                                // GetAllConnectors is called again on each restart, so the set it
                                // yields reflects the removal just made.
                                foreach (FTConnector c in com.GetAllConnectors(list))
                                {
                                    // An open connector owned by this component is passed to
                                    // RemoveConnector. Connectors that have a connection, or that
                                    // belong to another component, are left alone.
                                    if (c.connection == null && c.component == com)
                                    {
                                        if (com.RemoveConnector(c))
                                        {
                                            again = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                // removed is reset at the top of each pass, so only a removal in this pass causes
                // another pass.
                if (!removed) break;
            }
            return ret;
        }
        /// <summary>
        /// Returns selected components that have no GroupParent. Unlike most queries here, an error
        /// returns null instead of an empty collection, so callers have to test for null.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetSelectedTopLevelComponents(int max)
        {
            try
            {
                FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
                foreach (FTComponent com in Components)
                {
                    if (com.GroupParent == null && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        found.Add(com);
                        if (max > 0 && found.Count >= max)
                        {
                            return found;
                        }
                    }
                }
                return found;
            }
            catch { }

            return null;
        }
        public FTCircuit.ComponentList<FTComponent> GetSelectedTopLevelComponents()
        {
            return GetSelectedTopLevelComponents(-1);
        }
        /// <summary>
        /// Copies the draw state of each group component (type _e166_ with group_members) onto each
        /// of its members, and the state of each Table onto its _f3978_ component. Members are set
        /// with SetStateNoRecursion. The owner's state is read before any of its members is
        /// touched.
        /// </summary>
        public void PropagateGroupSelection()
        {
            foreach (FTComponent c in Components)
            {
                // The state is read once per component and applied unchanged, whether it is
                // Selected or any other value.
                FTComponent.ComponentGraphics.DrawState st = c.GraphProps.state;
                if (c.ClassType == FTObject.ObjectType._e166_ && c.group_members != null)
                {
                    foreach (FTComponent c2 in c.group_members)
                    {
                        c2.SetStateNoRecursion(st);
                    }
                }
                else if (c.ClassType == FTObject.ObjectType.Table && c._f3978_ != null)
                {
                    c._f3978_.SetStateNoRecursion(st);
                }
            }
        }
        /// <summary>
        /// Gathers components that have a text box whose _f35ce_ is true, when either the component
        /// or its _f3978_ component is Selected. When only_if_owner_is_not_selected is set, a
        /// component attached to a connector is dropped if that connector's component is Selected
        /// too. Each component has its own try, so an error skips only that component.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> GetSelectedTextBoxComponents(int max, bool only_if_owner_is_not_selected)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                try
                {
                    if (com.GraphProps.text_box != null && com.GraphProps.text_box._f35ce_)
                    {
                        // The owner is the selected one, or the parent component is selected
                        if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected || (com._f3978_ != null && com._f3978_.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected))
                        {
                            bool ok = true;

                            // We want it only if the component is not selected, but the connector (the parent) is
                            if (only_if_owner_is_not_selected && com.attached_object != null && com.attached_object is FTConnector)
                            {
                                FTConnector c = (FTConnector)com.attached_object;
                                if (c.component != null && c.component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                                {
                                    ok = false;
                                }
                            }
                            if (ok)
                            {
                                found.Add(com);
                                if (max > 0 && found.Count >= max)
                                {
                                    return found;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return found;
        }
        /// <summary>
        /// Picks selected top-level groups: type _e166_, no GroupParent, at least one member, and
        /// both _f3997_ and _f399b_ false. There is no try, so errors reach the caller.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3315_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                if (com._f3997_ == false && com.GroupParent == null && com.group_members != null && com.group_members.Count > 0 && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && com.ClassType == FTObject.ObjectType._e166_ && !com._f399b_)
                {
                    found.Add(com);
                    if (max > 0 && found.Count >= max)
                    {
                        return found;
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Unlimited form of the group query.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3315_()
        {
            return _f3315_(-1);
        }
        /// <summary>
        /// Returns selected components that are not move-packed and whose attachment is not itself
        /// selected. A component passes when it has no attached_object, when it is attached to an
        /// unselected component, or when it is attached to a connector that is unselected and whose
        /// component is also unselected. An attachment of any other type excludes it.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3316_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                try
                {
                    if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && !com.is_move_packed)
                    {
                        // Example: T is attached to connector C of component K, T and K are
                        // Selected, and C is not. The connector test fails on K, so T is left out,
                        // while K itself is returned if it passes on its own.
                        bool ok = false;
                        if (com.attached_object == null)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTComponent && ((FTComponent)com.attached_object).GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTConnector && ((FTConnector)com.attached_object).GraphProps.state != FTConnector.ConnectorGraphics.State.Selected && ((FTConnector)com.attached_object).component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        if (ok)
                        {
                            found.Add(com);
                            if (max > 0 && found.Count >= max)
                            {
                                return found;
                            }
                        }
                    }
                }
                catch { }
            }
            return found;
        }
        /// <summary>
        /// Applies the same attachment filter as _f3316_ without the is_move_packed test, so
        /// move-packed components are included.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3317_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                try
                {
                    if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        bool ok = false;
                        if (com.attached_object == null)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTComponent && ((FTComponent)com.attached_object).GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTConnector && ((FTConnector)com.attached_object).GraphProps.state != FTConnector.ConnectorGraphics.State.Selected && ((FTConnector)com.attached_object).component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        if (ok)
                        {
                            found.Add(com);
                            if (max > 0 && found.Count >= max)
                            {
                                return found;
                            }
                        }
                    }
                }
                catch { }
            }
            return found;
        }
        /// <summary>
        /// Applies the same attachment filter, except that the Selected test is made on the
        /// component returned by _f399d_() instead of on the component itself. The attachment tests
        /// still use the component's own attached_object. If _f399d_() returns null, the catch
        /// skips the component.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3318_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                try
                {
                    if (com._f399d_().GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        bool ok = false;
                        if (com.attached_object == null)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTComponent && ((FTComponent)com.attached_object).GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        else if (com.attached_object is FTConnector && ((FTConnector)com.attached_object).GraphProps.state != FTConnector.ConnectorGraphics.State.Selected && ((FTConnector)com.attached_object).component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            ok = true;
                        }
                        if (ok)
                        {
                            found.Add(com);
                            if (max > 0 && found.Count >= max)
                            {
                                return found;
                            }
                        }
                    }
                }
                catch { }
            }
            return found;
        }
        /// <summary>
        /// For each selected component that has a GroupParent, calls _f39ae_ on the component
        /// returned by its _f399d_(), with Selected and SelectionFilterTypes.All. There is no try,
        /// so an error ends the whole call, and the calls made before it stay in effect.
        /// </summary>
        public void _f3301_()
        {
            foreach (FTComponent com in Components)
            {
                if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && com.GroupParent != null)
                {
                    com._f399d_()._f39ae_(FTComponent.ComponentGraphics.DrawState.Selected, FTCircuit.SelectionFilterTypes.All, false, 0, false);
                }
            }
        }
        /// <summary>
        /// Returns selected top-level components that have no attached_object, are not a Table, and
        /// have _f3997_ false.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f3319_(int max)
        {
            try
            {
                FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
                foreach (FTComponent com in Components)
                {
                    if (com.attached_object == null && com.ClassType != FTObject.ObjectType.Table && com.GroupParent == null && !com._f3997_ && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        found.Add(com);
                        if (max > 0 && found.Count >= max)
                        {
                            return found;
                        }
                    }
                }
                return found;
            }
            catch { }
            // After an error, this returns an empty collection bound to basic_unit.
            return new FTCircuit.ComponentList<FTComponent>(1, basic_unit);
        }
        /// <summary>
        /// Like _f3319_, except that Tables pass even when attached, while every other component
        /// must be unattached. The top-level, _f3997_ and Selected tests apply to both. There is no
        /// try here, so errors reach the caller. Example: a selected, attached, top-level Table is
        /// returned here and skipped by _f3319_.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f331a_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                if (com.attached_object == null || com.ClassType == FTObject.ObjectType.Table)
                {
                    if (com.GroupParent == null && !com._f3997_ && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    {
                        found.Add(com);
                        if (max > 0 && found.Count >= max)
                        {
                            return found;
                        }
                    }
                }
            }
            return found;
        }
        public FTCircuit.ComponentList<FTComponent> _f331a_()
        {
            return _f331a_(-1);
        }
        /// <summary>
        /// Returns selected top-level components with _f3997_ false, with no test on attachment or
        /// type. It therefore returns everything _f331a_ returns, plus attached components that are
        /// not Tables.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f331b_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                if (com._f3997_ == false && com.GroupParent == null && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                {
                    found.Add(com);
                    if (max > 0 && found.Count >= max)
                    {
                        return found;
                    }
                }
            }
            return found;
        }
        public FTCircuit.ComponentList<FTComponent> _f331b_()
        {
            return _f331b_(-1);
        }
        /// <summary>
        /// Returns an untyped ArrayList of selected components that have at least one event
        /// handler. It takes no max and scans the whole of Components.
        /// </summary>
        public ArrayList _f3311_()
        {
            ArrayList ret = new ArrayList(Components.Count);
            foreach (FTComponent com in Components)
            {
                if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && com.event_handlers != null && com.event_handlers.Count > 0)
                {
                    ret.Add(com);
                    continue;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns selected components that are neither move-packed nor named roots.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> _f330e_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                if (com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                {
                    if (com.is_move_packed == false && com.is_named_root_obj == false)
                    {
                        found.Add(com);
                        if (max > 0 && found.Count >= max)
                        {
                            return found;
                        }
                    }
                }
            }
            return found;
        }
        public FTCircuit.ComponentList<FTComponent> _f330e_()
        {
            return _f330e_(-1);
        }
        public FTCircuit.ComponentList<FTComponent> _f330f_(int max)
        {
            FTCircuit.ComponentList<FTComponent> found = new FTCircuit.ComponentList<FTComponent>(Components.Count, basic_unit);
            foreach (FTComponent com in Components)
            {
                // Matches only selected components of the same type that TidyLooseLineEnds hides
                // self-connections for.
                if (com.ClassType == FTObject.ObjectType._e164_ && com.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                {
                    found.Add(com);
                    if (max > 0 && found.Count >= max)
                    {
                        return found;
                    }
                }
            }
            return found;
        }
        public FTCircuit.ComponentList<FTComponent> _f330f_()
        {
            return _f330f_(-1);
        }
        /// <summary>
        /// Deep-copies Components into a new collection and rewires the copies so that they refer
        /// to each other instead of to the originals. copy_data is overwritten with true before
        /// use, so every branch it guards runs. Single references to components outside Components
        /// are set to null, and the list fields drop entries that have no copy. With new_ids,
        /// stored numeric IDs are also mapped from originals to copies.
        /// </summary>
        public FTCircuit.ComponentList<FTComponent> Clone(bool copy_primitives, bool new_ids, bool copy_data)
        {
            copy_data = true;
            FTCircuit.ComponentList<FTComponent> result = null;
            List<FTConnector> list2 = new List<FTConnector>();
            // The lock on this covers only the copying and rewiring; the ID remapping and the
            // clearing of _f358d_ below run after it is released.
            lock (this)
            {
                result = new FTCircuit.ComponentList<FTComponent>(this.Components.Count, this.Components.basic_unit);
                // RemovedIDs is copied into a new list, so later changes to it on the copy do not
                // reach the original collection.
                result.RemovedIDs = new List<long>(this.Components.RemovedIDs);
                // Keys are original IDs and values are the copies, but the code only ever tests
                // whether a key is present, to decide whether a referenced component belongs to
                // this circuit. Two components with the same ID make Add throw, nothing here
                // catches it, and Clone fails.
                Dictionary<long, FTComponent> dictionary = new Dictionary<long, FTComponent>(this.Components.Count);
                foreach (FTComponent com in this.Components)
                {
                    FTComponent com2 = com.Clone(copy_primitives, new_ids, copy_data);
                    result.Add(com2);
                    dictionary.Add(com.ID, com2);
                    // Copies the lines that hang off connectors. Connectors are paired by layer
                    // index i and connector index j, so each copy is expected to have the same
                    // layer and connector layout as its original; a copy with fewer layers or
                    // connectors makes Clone throw. Each new line is linked both ways, from the
                    // copied connector to the line and from the line back to that connector.
                    for (int i = 0; i < com.GraphProps.Layers.Length; i++)
                    {
                        FTComponent.ComponentGraphics.LayerInfo layer = com.GraphProps.Layers[i];
                        FTComponent.ComponentGraphics.LayerInfo layerCopy = com2.GraphProps.Layers[i];
                        if (layer.LayerConnectors != null && layer.LayerConnectors.Length != 0)
                        {
                            for (int j = 0; j < layer.LayerConnectors.Length; j++)
                            {
                                FTConnector source = layer.LayerConnectors[j];
                                FTConnector target = layerCopy.LayerConnectors[j];
                                if (source.line != null)
                                {
                                    FTLine line = source.line.Clone(new_ids, copy_data, true);
                                    target.line = line;
                                    line.connector = target;
                                }
                            }
                        }
                    }
                }
                // This second pass runs only after every component has a copy, so every reference
                // inside the circuit has a target to be redirected to.
                foreach (FTComponent com2 in result)
                {
                    foreach (FTConnector c in com2.GetAllConnectors(list2))
                    {
                        // c belongs to a copy. The code reads c._f358d_ as the connector c was
                        // copied from, takes that connector's connection, and maps it through its
                        // _f358d_ to the matching copy. Example: originals P on A and Q on B are
                        // linked, so P' is linked to Q'. The back link Q'.connection = P' is set
                        // when P' is handled and again when Q' is handled.
                        FTConnector copy_of = (FTConnector)c._f358d_;
                        FTConnector connected = copy_of.connection;
                        if (connected != null)
                        {
                            c.connection = (FTConnector)connected._f358d_;
                            // If the connected original has no copy, the cast gives null and the
                            // copied connector is left unconnected.
                            if (c.connection != null)
                            {
                                c.connection.connection = c;
                            }
                        }
                        // Acted on only when the referenced component has a copy; if its _f358d_
                        // is null, the reference is left unchanged. Among the references that are
                        // acted on, a target that is not in this circuit's dictionary is set to
                        // null.
                        if (c._f3a9a_ != null && c._f3a9a_._f358d_ != null)
                        {
                            if (dictionary.ContainsKey(c._f3a9a_.ID))
                            {
                                // Besides redirecting the reference, _f32f3_ is called with the
                                // owner's ID and the owner is set as the parent (attached_object). The
                                // same three steps repeat for lines, attributes and _f34ef_ below,
                                // and the order must stay the same: redirect first, then call with
                                // the new target.
                                c._f3a9a_ = (FTComponent)c._f3a9a_._f358d_;
                                _f32f3_(c._f3a9a_, c.ID);
                                c._f3a9a_.attached_object = c;
                            }
                            else
                            {
                                c._f3a9a_ = null;
                            }
                        }
                        if (c.line != null)
                        {
                            FTLine line = c.line;
                            // The same three steps are applied to the component the line refers to
                            // through _f34ef_, and that component is attached to the line instead
                            // of to the connector.
                            if (line._f34ef_ != null)
                            {
                                if (dictionary.ContainsKey(line._f34ef_.ID))
                                {
                                    line._f34ef_ = (FTComponent)line._f34ef_._f358d_;
                                    _f32f3_(line._f34ef_, line.ID);
                                    line._f34ef_.attached_object = line;
                                }
                                else
                                {
                                    line._f34ef_ = null;
                                }
                            }
                            // Always true here, because copy_data was forced to true at the top.
                            if (copy_data)
                            {
                                foreach (FTComponent.ComponentAttribute attr in line.AllAttributes)
                                {
                                    // For line attributes, the order of checks differs: a
                                    // reference to a circuit component whose _f358d_ is null is
                                    // kept as it is, while a reference to a component outside the
                                    // circuit is set to null.
                                    if (attr._f3970_ != null)
                                    {
                                        if (dictionary.ContainsKey(attr._f3970_.ID))
                                        {
                                            if (attr._f3970_._f358d_ != null)
                                            {
                                                attr._f3970_ = (FTComponent)attr._f3970_._f358d_;
                                                _f32f3_(attr._f3970_, attr.ID);
                                                attr._f3970_.attached_object = line;
                                            }
                                        }
                                        else
                                        {
                                            attr._f3970_ = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Rebuilt from the copies, and each new item is attached to this copy. Items
                    // with no copy are dropped, so the new list can be shorter than the old one.
                    if (com2._f3a4a_ != null)
                    {
                        List<FTComponent> items = new List<FTComponent>(com2._f3a4a_.Count);
                        foreach (FTComponent com3 in com2._f3a4a_)
                        {
                            if (com3._f358d_ != null)
                            {
                                items.Add((FTComponent)com3._f358d_);
                                ((FTComponent)com3._f358d_).attached_object = com2;
                            }
                        }
                        com2._f3a4a_ = items;
                    }
                    // Group members are replaced by their copies in a new collection bound to
                    // basic_unit. attached_object is not changed here, and members without a copy
                    // are dropped.
                    if (com2.group_members != null)
                    {
                        FTCircuit.ComponentList<FTComponent> items = new FTCircuit.ComponentList<FTComponent>(com2.group_members.Count, this.basic_unit);
                        foreach (FTComponent com3 in com2.group_members)
                        {
                            if (com3._f358d_ != null)
                            {
                                items.Add((FTComponent)com3._f358d_);
                            }
                        }
                        com2.group_members = items;
                    }
                    // Rebuilt the same way as group_members, again without changing
                    // attached_object.
                    if (com2._f3979_ != null)
                    {
                        FTCircuit.ComponentList<FTComponent> items = new FTCircuit.ComponentList<FTComponent>(com2._f3979_.Count, this.basic_unit);
                        foreach (FTComponent com3 in com2._f3979_)
                        {
                            if (com3._f358d_ != null)
                            {
                                items.Add((FTComponent)com3._f358d_);
                            }
                        }
                        com2._f3979_ = items;
                    }
                    // Redirected with a _f32f3_ call and an attachment as in the connector case,
                    // except that the copied component itself becomes attached_object.
                    if (com2._f34ef_ != null)
                    {
                        if (dictionary.ContainsKey(com2._f34ef_.ID))
                        {
                            com2._f34ef_ = (FTComponent)com2._f34ef_._f358d_;
                            _f32f3_(com2._f34ef_, com2.ID);
                            com2._f34ef_.attached_object = com2;
                        }
                        else
                        {
                            com2._f34ef_ = null;
                        }
                    }
                    // _f3978_, and _f397e_ below, are only redirected or cleared; there is no
                    // _f32f3_ call and no change to attachment.
                    if (com2._f3978_ != null)
                    {
                        if (dictionary.ContainsKey(com2._f3978_.ID))
                        {
                            com2._f3978_ = (FTComponent)com2._f3978_._f358d_;
                        }
                        else
                        {
                            com2._f3978_ = null;
                        }
                    }
                    // Rebuilt the same way as group_members.
                    if (com2._f397b_ != null)
                    {
                        FTCircuit.ComponentList<FTComponent> items = new FTCircuit.ComponentList<FTComponent>(com2._f397b_.Count, this.basic_unit);
                        foreach (FTComponent com3 in com2._f397b_)
                        {
                            if (com3._f358d_ != null)
                            {
                                items.Add((FTComponent)com3._f358d_);
                            }
                        }
                        com2._f397b_ = items;
                    }
                    if (com2._f397e_ != null)
                    {
                        if (dictionary.ContainsKey(com2._f397e_.ID))
                        {
                            com2._f397e_ = (FTComponent)com2._f397e_._f358d_;
                        }
                        else
                        {
                            com2._f397e_ = null;
                        }
                    }
                    // Component attributes follow the same rule as line attributes, with the
                    // copied component as the new owner.
                    if (copy_data)
                    {
                        foreach (FTComponent.ComponentAttribute attr in com2.AllAttributes)
                        {
                            if (attr._f3970_ != null)
                            {
                                if (dictionary.ContainsKey(attr._f3970_.ID))
                                {
                                    if (attr._f3970_._f358d_ != null)
                                    {
                                        attr._f3970_ = (FTComponent)attr._f3970_._f358d_;
                                        _f32f3_(attr._f3970_, attr.ID);
                                        attr._f3970_.attached_object = com2;
                                    }
                                }
                                else
                                {
                                    attr._f3970_ = null;
                                }
                            }
                        }
                    }
                }
                // Called with the finished collection, after every reference above has been
                // redirected.
                RepairGroupLinks(result);
            }
            // Runs outside the lock. ids is filled by CollectObjectIDs on this circuit, so its
            // keys are original IDs and its values are objects of several types whose _f358d_
            // still points to their copies at this point. This is why the clearing pass has to
            // come after this block.
            if (new_ids)
            {
                // Vi ska kolla igenom namnen på bl.a. denna kretsens alla komponenterna, och göra om gamla referenser till nya                
                Hashtable ids = new Hashtable();
                CollectObjectIDs(ids);
                foreach (FTComponent com2 in result)
                {
                    // One try per copy: an error stops the remapping of that copy's remaining
                    // fields, but the next copy is still handled. The inner tries guard single
                    // steps.
                    try
                    {
                        if (com2.GraphProps.text_box != null && com2.GraphProps.text_box.IsLinkedText)
                        {
                            try
                            {
                                // Each entry is resolved through MapCopiedId, which accepts any of
                                // four object types. Example: LinkIds {12, 40}, where 12 is an
                                // original component copied with ID 97 and 40 is not in ids,
                                // become {97, 40}.
                                if (com2.GraphProps.text_box.LinkIds != null && com2.GraphProps.text_box.LinkIds.Length != 0)
                                {
                                    long[] newIds = new long[com2.GraphProps.text_box.LinkIds.Length];
                                    for (int i = 0; i < com2.GraphProps.text_box.LinkIds.Length; i++)
                                    {
                                        long id = com2.GraphProps.text_box.LinkIds[i];
                                        // IDs that cannot be resolved keep their old value,
                                        // because MapCopiedId falls back to the ID it was given.
                                        newIds[i] = MapCopiedId(ids, id);
                                    }
                                    com2.GraphProps.text_box.LinkIds = newIds;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // The same mapping is applied to each inner array. A null inner
                                // array throws, and the catch leaves LinkIdLists unchanged,
                                // because the new array is assigned only at the end.
                                if (com2.GraphProps.text_box.LinkIdLists != null && com2.GraphProps.text_box.LinkIdLists.Length != 0)
                                {
                                    long[][] newIds = new long[com2.GraphProps.text_box.LinkIdLists.Length][];
                                    for (int i = 0; i < com2.GraphProps.text_box.LinkIdLists.Length; i++)
                                    {
                                        newIds[i] = new long[com2.GraphProps.text_box.LinkIdLists[i].Length];
                                        for (int k2 = 0; k2 < com2.GraphProps.text_box.LinkIdLists[i].Length; k2++)
                                        {
                                            long id = com2.GraphProps.text_box.LinkIdLists[i][k2];
                                            newIds[i][k2] = MapCopiedId(ids, id);
                                        }
                                    }
                                    com2.GraphProps.text_box.LinkIdLists = newIds;
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Only a positive ID is looked up, and only a component match that has a
                        // copy is used; in every other case the old value stays. _f9de_ below
                        // follows the same rule.
                        if (com2._f34d7_._f14d8_ > 0L)
                        {
                            long key = com2._f34d7_._f14d8_;
                            if (ids.ContainsKey(key))
                            {
                                object obj = ids[key];
                                if (obj is FTComponent && ((FTComponent)obj)._f358d_ != null)
                                {
                                    com2._f34d7_._f14d8_ = ((FTComponent)obj)._f358d_.ID;
                                }
                            }
                        }
                        if (com2._f9de_ > 0L)
                        {
                            long key = com2._f9de_;
                            if (ids.ContainsKey(key))
                            {
                                object obj = ids[key];
                                if (obj is FTComponent && ((FTComponent)obj)._f358d_ != null)
                                {
                                    com2._f9de_ = ((FTComponent)obj)._f358d_.ID;
                                }
                            }
                        }
                        // Terminal entries, like harness cables below, map only to components; an
                        // ID that resolves to a connector or a line keeps its old value.
                        if (com2.ClassType == FTObject.ObjectType.TerminalStrip && com2.TerminalStrip != null && com2.TerminalStrip.terminals != null)
                        {
                            foreach (FTComponent.TerminalStripInfo.TerminalEntry terminal in com2.TerminalStrip.terminals)
                            {
                                long key = terminal._fd4a_;
                                if (ids.ContainsKey(key))
                                {
                                    object obj = ids[key];
                                    if (obj is FTComponent && ((FTComponent)obj)._f358d_ != null)
                                    {
                                        terminal._fd4a_ = ((FTComponent)obj)._f358d_.ID;
                                    }
                                }
                            }
                        }
                        if (com2.ClassType == FTObject.ObjectType._e16b_ && com2._e16b_ != null && com2._e16b_.cables != null)
                        {
                            foreach (FTComponent.HarnessInfo.HarnessCable cable in com2._e16b_.cables)
                            {
                                long key = cable._fd4a_;
                                if (ids.ContainsKey(key))
                                {
                                    object obj = ids[key];
                                    if (obj is FTComponent && ((FTComponent)obj)._f358d_ != null)
                                    {
                                        cable._fd4a_ = ((FTComponent)obj)._f358d_.ID;
                                    }
                                }
                            }
                        }
                        // Each wire field is mapped only when its ID resolves to the expected
                        // type: EndId and StartId to connectors, _f19be_ to a line. An ID that
                        // resolves to another type keeps its old value.
                        if (com2.ClassType == FTObject.ObjectType.Cable && com2.Cable != null && com2.Cable.wires != null)
                        {
                            foreach (FTComponent.CableInfo.CableWireEntry wire in com2.Cable.wires)
                            {
                                long key = wire.EndId;
                                object tmp;
                                if (ids.ContainsKey(key))
                                {
                                    tmp = ids[key];
                                    if (tmp is FTConnector && ((FTConnector)tmp)._f358d_ != null)
                                    {
                                        wire.EndId = ((FTConnector)tmp)._f358d_.ID;
                                    }
                                }
                                key = wire.StartId;
                                if (ids.ContainsKey(key))
                                {
                                    tmp = ids[key];
                                    if (tmp is FTConnector && ((FTConnector)tmp)._f358d_ != null)
                                    {
                                        wire.StartId = ((FTConnector)tmp)._f358d_.ID;
                                    }
                                }
                                key = wire._f19be_;
                                if (ids.ContainsKey(key))
                                {
                                    tmp = ids[key];
                                    if (tmp is FTLine && ((FTLine)tmp)._f358d_ != null)
                                    {
                                        wire._f19be_ = ((FTLine)tmp)._f358d_.ID;
                                    }
                                }
                            }
                        }

                        // _f3a7c_ must resolve to a component and _f110e_ to a connector. An error
                        // on one connector skips only the rest of that connector.
                        foreach (FTConnector connector in com2.GetAllConnectors(list2))
                        {
                            if (connector._f3a98_ != null)
                            {
                                try
                                {
                                    long key = connector._f3a98_._f3a7c_;
                                    if (ids.ContainsKey(key))
                                    {
                                        object obj = ids[key];
                                        if (obj is FTComponent && ((FTComponent)obj)._f358d_ != null)
                                        {
                                            connector._f3a98_._f3a7c_ = ((FTComponent)obj)._f358d_.ID;
                                        }
                                    }
                                    key = connector._f3a98_._f110e_;
                                    if (ids.ContainsKey(key))
                                    {
                                        object obj = ids[key];
                                        if (obj is FTConnector && ((FTConnector)obj)._f358d_ != null)
                                        {
                                            connector._f3a98_._f110e_ = ((FTConnector)obj)._f358d_.ID;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }

                        // Unlike the fields above, each entry is zeroed before the lookup, so an
                        // ID without a matching copied connector becomes 0 instead of keeping its
                        // value. Example: {5, 8, 0} with only 5 mapped to 21 gives {21, 0, 0}. On
                        // any error the whole array is replaced by three zeros.
                        if (com2._e16f_ != null)
                        {
                            try
                            {
                                for (int i = 0; i < com2._e16f_.ConnectorIDs.Length; i++)
                                {
                                    long key = com2._e16f_.ConnectorIDs[i];
                                    com2._e16f_.ConnectorIDs[i] = 0L;
                                    if (ids.ContainsKey(key))
                                    {
                                        object obj = ids[key];
                                        if (obj is FTConnector && ((FTConnector)obj)._f358d_ != null)
                                        {
                                            com2._e16f_.ConnectorIDs[i] = ((FTConnector)obj)._f358d_.ID;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                com2._e16f_.ConnectorIDs = new long[3];
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Clears the _f358d_ links on each copy, its attributes, its connectors, their lines
            // and the line attributes, and sets changed to false. This runs whether or not new_ids
            // was set, after the ID pass that still needed the links. Only the returned objects
            // are cleared here.
            foreach (FTComponent c in result)
            {
                c._f358d_ = null;
                foreach (FTComponent.ComponentAttribute attr in c.AllAttributes)
                {
                    attr._f358d_ = null;
                }
                foreach (FTConnector connector in c.GetAllConnectors(list2))
                {
                    connector._f358d_ = null;
                    if (connector.line != null)
                    {
                        connector.line._f358d_ = null;
                        foreach (FTComponent.ComponentAttribute attr in connector.line.AllAttributes)
                        {
                            attr._f358d_ = null;
                        }
                    }
                }
                c.changed = false;
            }
            return result;
        }
        /// <summary>
        /// Maps an original's ID to its copy's ID when ids holds a component, connector, line or
        /// attribute with a non-null _f358d_. In every other case, including an ID not in ids, an
        /// object of another type, or an error, the given ID is returned unchanged. Example: id 7
        /// for a connector copied with ID 31 gives 31; id 7 with no entry gives 7.
        /// </summary>
        private static long MapCopiedId(Hashtable ids, long id)
        {
            try
            {
                if (ids.ContainsKey(id))
                {
                    object obj = ids[id];
                    if (obj is FTComponent)
                    {
                        if (((FTComponent)obj)._f358d_ != null)
                        {
                            return ((FTComponent)obj)._f358d_.ID;
                        }
                    }
                    else if (obj is FTConnector)
                    {
                        if (((FTConnector)obj)._f358d_ != null)
                        {
                            return ((FTConnector)obj)._f358d_.ID;
                        }
                    }
                    else if (obj is FTLine)
                    {
                        if (((FTLine)obj)._f358d_ != null)
                        {
                            return ((FTLine)obj)._f358d_.ID;
                        }
                    }
                    else if (obj is FTComponent.ComponentAttribute)
                    {
                        if (((FTComponent.ComponentAttribute)obj)._f358d_ != null)
                        {
                            return ((FTComponent.ComponentAttribute)obj)._f358d_.ID;
                        }
                    }
                }
            }
            catch
            {
            }
            return id;
        }
    }
}
