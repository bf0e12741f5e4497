/*
 * Models one step-line diagram inside the shared Dsd drawing: a grid of step columns and state
 * rows, two caption text boxes held as primitives 0 and 1, and DsdNode primitives kept in step
 * order that are joined into transition lines. The mouse handlers snap pointer positions to
 * step/state cells through WF_MapX and WF_MapY, insert or move nodes at the index
 * WF_FindIntersection computes, route dragged signal lines onto the grid, and stretch the step
 * count. UpdatePrimitives rebuilds the drawing list from the settings and nodes, and most setters
 * end in it or in WF_DeleteElementsAndPrepareToMe. Settings load from a token list or from XML and
 * are written back to XML together with the signal lines and connection points that fall in this
 * diagram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    class Dsd_Diag : Dsd_basic
    {
        /// <summary>
        /// Bit masks combined in the flags field; each getter/setter pair below tests or toggles
        /// one of them. In this class a set grid bit means the grid is drawn: the constructor sets
        /// both bits, and Write emits them as the show-grid-* attributes.
        /// </summary>
        const int BIT_LOOP = 0x01;
        const int BIT_DRAW_ARROWS = 0x02;
        /// <summary>
        /// Tested only in WF_ReadElementContent, where a set bit switches both grid bits on.
        /// </summary>
        const int BIT_MARK_GRID = 0x04;
        const int BIT_HIDE_GRID_H = 0x08;
        const int BIT_HIDE_GRID_V = 0x10;
        /// <summary>
        /// Return codes of the mouse handlers: NOTIFY_NONE means the event was not handled here,
        /// NOTIFY_REDRAW asks the caller to repaint. A nonzero result from a base handler is passed
        /// straight back and ends processing in the override.
        /// </summary>
        const int NOTIFY_NONE = 0;
        const int NOTIFY_REDRAW = 1;
        /// <summary>
        /// Editor modes compared against Dsd.GetMode() or Dsd.GetDrawMode(): standard mode selects,
        /// resizes and drags connector points, draw-bond mode places nodes, and signal-connection
        /// mode routes a captured signal line onto a grid cell.
        /// </summary>
        const int DSD_MODE_STANDARD = 0;
        const int DSD_MODE_DRAW_BOND = 1;
        const int DSD_MODE_SIG_CONN = 4;
        /// <summary>
        /// Value WF_GetClickArea returns for the resize handle, and the cursor id set while the
        /// pointer hovers over it.
        /// </summary>
        const int CLICK_AREA_RESIZE = 5;
        const int CURSOR_RESIZE = 15;
        /// <summary>
        /// Number of state rows; state 0 is the bottom row, as GetYForState and WF_MapY lay them
        /// out.
        /// </summary>
        int numOfStates;                    // number of states
        /// <summary>
        /// Transitions running flat along this row are drawn with width 3 instead of 5 in
        /// UpdatePrimitives.
        /// </summary>
        int baseState;                      // draw line through this state
        /// <summary>
        /// Column index of the first step number; UpdatePrimitives clamps it to the last column.
        /// </summary>
        int startStepPos;                   // column index to start numbering
        int startNo;                        // start number
        int numOfNumbers;			        // number of CTD step numbers
        /// <summary>
        /// Holds the BIT_* masks; the "loop" token of WF_ReadElementContent overwrites the whole
        /// word.
        /// </summary>
        int flags;				            // set of flags encoded as bits
        System.Drawing.Color lineColor;		// color of step lines
        /// <summary>
        /// Increment between successive step numbers; the initializer keeps it at 1 even when the
        /// constructor skips the default values.
        /// </summary>
        double numberingStepWidth = 1;	    // step width of the numbering

        #region Constructor
        /// <summary>
        /// With initWithDefaultValues false nothing is set and no caption is added, leaving every
        /// field except numberingStepWidth at zero for a following Read or WF_ReadElementContent to
        /// fill.
        /// </summary>
        public Dsd_Diag(bool initWithDefaultValues)
        {
            if (!initWithDefaultValues)
            {
                return;
            }
            lineColor = System.Drawing.Color.Black;
            startStepPos = 1;
            startNo = 0;
            numOfNumbers = 0;
            numberingStepWidth = 1;
            flags = 0;
            // Both grid bits start set, so a new diagram draws its grid.
            SetDrawHorizontalGrid(true);
            SetDrawVerticalGrid(true);
            // base.SetWidth is called directly so that the override's propagation into every
            // DsdRow of the drawing does not run during construction.
            SetX(Dsd.GetInstance().GetOffsetX1());
            base.SetWidth(Dsd.GetInstance().GetDiagWidth());
            // Three states by default; SetNumOfStates also prunes nodes and redraws, which here
            // finds no node yet.
            SetNumOfStates(3);
            baseState = 0;
            SetDeleteFlags(3);

            // CTD text 1
            Dsd_Text text0 = new Dsd_Text();
            // First caption: movable and resizable, text hidden until enabled in the settings
            // dialog or by show-text1 in XML. It is added before any node, which is what lets
            // OnMouseDoubleClick, Read and Write reach it as primitive 0.
            text0.SetEditModeFlags(EDIT_MODE_MOVE | EDIT_MODE_RESIZE);
            // OnMouseUp resizes a captured caption only when its position is -3, and Read sets -3
            // again after loading the caption from XML.
            text0._SetPosition(-3);	// -3 meaning diag text
            text0.SetBit(FLAG_DRAW_BORDER, true);
            text0.SetBit(FLAG_HIDE_RESIZE_MARKS, true);
            text0.SetBit(FLAG_HIDE_TEXT, true);
            text0.SetBit(FLAG_CAN_ROTATE, false);
            text0.SetBit(FLAG_AUTO_FONT_SIZE, true);
            text0.SetWidth(60);
            text0.SetHeight(20);
            text0.SetX(75);
            text0.SetY(2);
            text0.SetText("Text1");
            text0.SetDeleteFlags(2);
            AddPrimitive(text0);

            // CTD text 2
            text0 = new Dsd_Text();
            // Second caption with the same settings at another place; it becomes primitive 1.
            text0.SetEditModeFlags(EDIT_MODE_MOVE | EDIT_MODE_RESIZE);
            text0._SetPosition(-3);	// -3 meaning diag text
            text0.SetBit(FLAG_DRAW_BORDER, true);
            text0.SetBit(FLAG_HIDE_RESIZE_MARKS, true);
            text0.SetBit(FLAG_HIDE_TEXT, true);
            text0.SetBit(FLAG_CAN_ROTATE, false);
            text0.SetBit(FLAG_AUTO_FONT_SIZE, true);
            text0.SetWidth(60);
            text0.SetHeight(20);
            text0.SetX(20);
            text0.SetY(25);
            text0.SetText("Text2");
            text0.SetDeleteFlags(2);
            AddPrimitive(text0);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns early when the width is unchanged, which also keeps the row-wide propagation
        /// below from running again for the same value.
        /// </summary>
        public override void SetWidth(double w)
        {
            if (w == GetWidth())
            {
                return;
            }
            base.SetWidth(w);

            // The new width applies to the whole drawing: every row is shifted and the drawing's
            // own width grows with it.
            Dsd instance = Dsd.GetInstance();
            // Left offset of the row holding this diagram; stays 1 when the container is not a
            // DsdRow.
            double dsdOffsetX = 1;
            DsdRow dsdSuper = GetSuper() as DsdRow;
            if (dsdSuper != null)
            {
                dsdOffsetX = dsdSuper.GetOffsetX1();
            }
            // Walks the top-level primitives of the shared Dsd instance rather than this diagram's
            // own primitives.
            List<Dsd_basic> _Primitives = instance.WF_GetPrimitives();
            if (_Primitives != null)
            {
                foreach (Dsd_basic basicObj in _Primitives)
                {
                    DsdRow row = basicObj as DsdRow;
                    if (row != null)
                    {
                        // Each row's content starts right of the diagram area, e.g. offset 1 and w
                        // 500 give 501.
                        row.SetOffsetX1(dsdOffsetX + w);
                        Dsd_Diag diag = row.GetDiag();
                        diag.SetOffsetX1(w);
                        // After the diagram offset changes its nodes are pruned against the
                        // current state and step counts, rebuilt, and redrawn.
                        diag.WF_DeleteElementsAndPrepareToMe();
                    }
                }
            }
            // The drawing's total width is the row offset plus the diagram width, e.g. 1 + 500 =
            // 501.
            instance.SetWidth(dsdOffsetX + w);
        }

        /** Returns the number of states of the step line diagram */
        public int GetNumOfStates()
        {
            return numOfStates;
        }

        /** Sets the number of states for the step line diagram */
        public virtual void SetNumOfStates(int n)
        {
            numOfStates = n;
            WF_DeleteElementsAndPrepareToMe();
        }

        /// <summary>
        /// The step count lives in the Dsd singleton, so every diagram of the drawing shares the
        /// same columns.
        /// </summary>
        public int GetNumOfSteps()
        {
            return Dsd.GetInstance().GetNumOfSteps();
        }

        public void SetNumOfSteps(int n)
        {
            Dsd.GetInstance().SetNumOfSteps(n);
        }

        public double GetStepWidth()
        {
            return Dsd.GetInstance().GetStepWidth();
        }

        /// <summary>
        /// Rejects the change when the last column's x would pass 4850: with offset 50 and 11
        /// steps, width 500 gives 50 + 500 * 10 = 5050 and only shows the message.
        /// </summary>
        public void SetStepWidth(double width)
        {
            Dsd instance = Dsd.GetInstance();
            if (instance.GetOffsetX1() + width * (instance.GetNumOfSteps() - 1) > 4850)
            {
                Dsd.ShowDemoMessage("DIAG_WIDTH_EXCEEDED");
                return;
            }

            // Read before the shared value is overwritten so that a real change can be detected
            // afterwards.
            double oldWidth = GetStepWidth();
            instance.SetStepWidth(width);
            // The diagram spans steps - 1 gaps, e.g. 11 steps of width 40 give 400.
            SetWidth(width * (GetNumOfSteps() - 1));

            // Rebuilds the whole drawing only for a change above 0.01 and when the previous width
            // was positive.
            if (oldWidth > 0 && Math.Abs(width - oldWidth) > 0.01)
            {
                instance.Rebuild();
            }
        }

        /** Returns the base state of the step line diagram */
        public int GetBaseState()
        {
            return baseState;
        }

        /** Sets the base state of the step line diagram */
        public void SetBaseState(int state)
        {
            baseState = state;
            UpdatePrimitives();
        }

        /** Returns the start step number of the step line diagram */
        public int GetStartStepNo()
        {
            return startStepPos;
        }

        /** Sets the start step number for the step line diagram */
        public void SetStartStepNo(int pos)
        {
            startStepPos = pos;
        }

        /** Returns the start step number of the step line diagram */
        public int GetStartNo()
        {
            return startNo;
        }

        /** Sets the start number for the step line diagram */
        public void SetStartNo(int no)
        {
            startNo = no;
            UpdatePrimitives();
        }

        /** Returns the number of numbers of the step line diagram */
        public int GetNumOfNumbers()
        {
            return numOfNumbers;
        }

        /** Sets the number of numbers for the step line diagram */
        public void SetNumOfNumbers(int num)
        {
            numOfNumbers = num;
            UpdatePrimitives();
        }

        /** Returns the numbering step width of the step line diagram */
        public double GetNumberingStepWidth()
        {
            return numberingStepWidth;
        }

        /** Sets the numbering step width for the step line diagram */
        public void SetNumberingStepWidth(double nsw)
        {
            numberingStepWidth = nsw;
            UpdatePrimitives();
        }

        /** Get the loop flag */
        public bool GetLoop()
        {
            return (flags & BIT_LOOP) != 0;
        }

        /** Set the loop flag */
        public void SetLoop(bool flag)
        {
            if (flag)
            {
                flags |= BIT_LOOP;
            }
            else
            {
                flags &= ~BIT_LOOP;
            }
        }

        /** Get the draw arrows flag */
        public bool GetDrawArrows()
        {
            return (flags & BIT_DRAW_ARROWS) != 0;
        }

        /** Set the drawArrows flag */
        public void SetDrawArrows(bool flag)
        {
            if (flag)
            {
                flags |= BIT_DRAW_ARROWS;
            }
            else
            {
                flags &= ~BIT_DRAW_ARROWS;
            }
        }

        /** Get the draw horizontalGrid flag */
        public bool GetDrawHorizontalGrid()
        {
            return (flags & BIT_HIDE_GRID_H) != 0;
        }

        /** Set the draw horizontalGrid flag */
        public void SetDrawHorizontalGrid(bool flag)
        {
            if (flag)
            {
                flags |= BIT_HIDE_GRID_H;
            }
            else
            {
                flags &= ~BIT_HIDE_GRID_H;
            }
        }

        /** Get the draw verticalGrid flag */
        public bool GetDrawVerticalGrid()
        {
            return (flags & BIT_HIDE_GRID_V) != 0;
        }

        /** Set the draw verticalGrid flag */
        public void SetDrawVerticalGrid(bool flag)
        {
            if (flag)
            {
                flags |= BIT_HIDE_GRID_V;
            }
            else
            {
                flags &= ~BIT_HIDE_GRID_V;
            }
        }

        /// <summary>
        /// Colour of the transition lines built in UpdatePrimitives; saved as an ARGB integer in
        /// the "linecolor" attribute.
        /// </summary>
        public System.Drawing.Color GetLineColor()
        {
            return lineColor;
        }

        public void SetLineColor(System.Drawing.Color c)
        {
            lineColor = c;
        }

        /// <summary>
        /// Column x relative to the diagram's left edge, e.g. step 3 with step width 50 gives 150;
        /// WF_MapX maps back to the nearest column.
        /// </summary>
        public double GetXForStep(int stepNo)
        {
            return stepNo * GetStepWidth();
        }

        /// <summary>
        /// State 0 lies 10 units above the bottom and the top state 10 units below the top. With
        /// height 120 and 3 states the spacing is 100 / 2 = 50, so states 0, 1, 2 sit at 110, 60,
        /// 10. Max(1, …) keeps a single-state diagram from dividing by zero.
        /// </summary>
        public double GetYForState(int stateNo)
        {
            int deltaStates = Math.Max(1, GetNumOfStates() - 1);
            return GetHeight() - 10 - stateNo * ((GetHeight() - 20) / deltaStates);
        }

        /// <summary>
        /// Casts the primitive at a primitive-list index; OnMouseDown passes the index
        /// WF_FindIntersection returned with bOverwritten set, which is the index of a node.
        /// </summary>
        public DsdNode GetNode(int pos)
        {
            return (DsdNode)GetPrimitive(pos);
        }

        /// <summary>
        /// pos is an index into the primitive list; callers compute it with WF_FindIntersection so
        /// that nodes stay ordered by step, which the transition drawing in UpdatePrimitives relies
        /// on.
        /// </summary>
        public void AddNode(DsdNode pNode, int pos)
        {
            InsertAt(pNode, pos);
            pNode.SetDiag(this);
            pNode.Rebuild();
        }

        /** Returns the number of nodes of the step line diagram */
        public int WF_CountNodes()
        {
            if (WF_GetPrimitives() == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Dsd_basic pPrimitive in WF_GetPrimitives())
            {
                if (pPrimitive is DsdNode)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Linear search returning the first node placed exactly on the given step and state, or
        /// null; OnMouseUp uses it to refuse dropping a node onto an occupied cell.
        /// </summary>
        public DsdNode GetNodeAt(int stepNo, int stateNo)
        {
            if (WF_GetPrimitives() != null)
            {
                foreach (Dsd_basic pPrim in WF_GetPrimitives())
                {
                    DsdNode pNode = pPrim as DsdNode;
                    if (pNode != null && pNode.GetNrFrom() == stepNo && pNode.GetStateFrom() == stateNo)
                    {
                        return pNode;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Geometric functions
        /// <summary>
        /// Scans primitives after startElemIndex and returns the index of the first DsdNode, also
        /// handed back through pNode; -1 starts the scan at the beginning. Returns -1 with pNode
        /// null when nothing follows or when startElemIndex is below -1 or at or past the last
        /// element.
        /// </summary>
        public int WF_FindNextNode(ref DsdNode pNode, int startElemIndex)
        {
            pNode = null;
            if (WF_GetPrimitives() == null || startElemIndex < -1 || startElemIndex >= WF_GetPrimitives().Count - 1)
            {
                return -1;
            }
            for (int i = startElemIndex + 1; i < WF_GetPrimitives().Count; i++)
            {
                DsdNode node = WF_GetPrimitives()[i] as DsdNode;
                if (node != null)
                {
                    pNode = node;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the primitive index at which a node for stepNo belongs. Example with nodes on
        /// steps 0, 2, 2, 5 at indices 2–5: step 3 gives 5 (before the step-5 node), step 6 gives
        /// the primitive count (append), step 2 gives 4 with bOverwritten true. With a single node
        /// on step 2 at index 3, the result is 4 (insert after it).
        /// </summary>
        public int WF_FindIntersection(int stepNo, int stateNo, out bool bOverwritten)
        {
            bOverwritten = false;
            DsdNode node = null;
            // search for next node
            int i = -1;
            // Walks nodes in list order until the first one whose step is not below stepNo;
            // WF_FindNextNode returning -1 sets node to null and ends the loop.
            do
            {
                i = WF_FindNextNode(ref node, i);
                if (node != null && stepNo <= node.GetNrFrom())
                {
                    break;
                }
            }
            while (node != null);
            // No node at or beyond the step, so the new node goes at the end of the list.
            if (node == null || i < 0)
            {
                return GetPrimitiveCount();
            }
            // The first later node lies on a larger step, so the new node goes directly in front
            // of it.
            if (node.GetNrFrom() > stepNo)
            {
                return i;
            }
            // search for all nodes with stepNo as 'from' node
            DsdNode pTail = node;
            int count = 1;
            int j = i;
            do
            {
                j = WF_FindNextNode(ref pTail, j);
                if (pTail == null || pTail.GetNrFrom() != stepNo)
                {
                    break;
                }
                i = j;
                node = pTail;
                count++;
            }
            while (pTail != null);
            // count includes the first match, so count >= 2 means at least one node after it also
            // shares the step.
            if (count >= 2)
            {
                // i is the last node of the run, which the caller reuses and moves instead of
                // inserting a new one.
                bOverwritten = true;
                return i;
            }
            else
            {
                // A single node already on this step, so the new one is inserted directly after
                // it.
                return i + 1;
            }
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Opens the settings dialog when the double click falls inside the diagram and the base
        /// handler did nothing.
        /// </summary>
        public override int OnMouseDoubleClick(double x, double y)
        {
            int notify = base.OnMouseDoubleClick(x, y);
            if (notify != NOTIFY_NONE)
            {
                return notify;
            }
            // The redraw request is returned for any double click inside the diagram, whether the
            // dialog is confirmed or cancelled.
            notify = NOTIFY_REDRAW;
            if (!PtInRect(x, y))
            {
                return NOTIFY_NONE;
            }
            // dialog to change settings
            int numberOfSteps = GetNumOfStates();
            int baseState = GetBaseState();
            int startStepIndex = GetStartStepNo();
            int startNo = GetStartNo();
            int zahl = GetNumOfNumbers();
            double numberStepWidth = GetNumberingStepWidth();
            bool loop = GetLoop();
            bool drawArrows = GetDrawArrows();
            bool drawHorizontalGrid = GetDrawHorizontalGrid();
            bool drawVerticalGrid = GetDrawVerticalGrid();
            System.Drawing.Color lineColor = GetLineColor();
            System.Drawing.Drawing2D.DashStyle lineStyle = GetLineStyle();
            // The captions are expected at primitive indices 0 and 1, where the constructor puts
            // them.
            Dsd_Text text0 = (Dsd_Text)GetPrimitive(0);
            Dsd_Text text1 = (Dsd_Text)GetPrimitive(1);
            bool draw_text0 = !text0.GetBit(FLAG_HIDE_TEXT);
            bool draw_text1 = !text1.GetBit(FLAG_HIDE_TEXT);
            using (Dlg_DiagSettings dlg = new Dlg_DiagSettings(numberOfSteps, baseState, startStepIndex, startNo, zahl, numberStepWidth, loop,
                    drawArrows, drawHorizontalGrid, drawVerticalGrid, draw_text0, draw_text1, lineColor, lineStyle, Dsd.maxDiagWidth))
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // SetNumOfStates runs first so nodes outside the new state range are deleted
                    // before the base state and numbering are applied; several of these setters
                    // redraw in turn.
                    SetNumOfStates(dlg.numberOfStates_edit);
                    SetBaseState(dlg.baseState_edit);
                    SetStartStepNo(dlg.firstStepPos);
                    SetStartNo(dlg.startNo_edit);
                    SetNumOfNumbers(dlg.Number);
                    SetNumberingStepWidth(dlg.StepWidth);
                    SetLoop(dlg.loop_edit);
                    SetDrawArrows(dlg.drawArrows);
                    SetDrawHorizontalGrid(dlg.drawHorizontalGrid);
                    SetDrawVerticalGrid(dlg.drawVerticalGrid);
                    SetLineColor(dlg.LineColor);
                    SetLineStyle(dlg.LineStyle);
                    // The dialog reports visibility, while the caption stores a hide flag, hence
                    // the negation.
                    text0.SetBit(FLAG_HIDE_TEXT, !dlg.draw_text0_edit);
                    text1.SetBit(FLAG_HIDE_TEXT, !dlg.draw_text1_edit);
                    // Ports are recalculated once after all settings are applied, then the page is
                    // flagged as modified.
                    Dsd.GetInstance().RecalculatePorts();
                    Dsd.MarkSymbolPageModified();
                }
            }
            return notify;
        }

        public override int OnMouseDown(double x, double y)
        {
            // Clicks outside the diagram are ignored before the base handler gets them.
            if (!PtInRect(x, y))
            {
                return NOTIFY_NONE;
            }
            int notify = base.OnMouseDown(x, y);
            if (notify != NOTIFY_NONE)
            {
                return notify;
            }
            // In draw-bond mode a click on a diagram with more than one state places a node on the
            // nearest step/state cell.
            if (Dsd.GetMode() == DSD_MODE_DRAW_BOND && GetNumOfStates() > 1)
            {
                bool bOverwrites = false;
                int nrFrom = WF_MapX(x);
                int stateFrom = WF_MapY(y);
                UnSelect();
                // Finds where the node belongs in step order and whether an existing node on that
                // step is to be reused.
                int index = WF_FindIntersection(nrFrom, stateFrom, out bOverwrites);
                if (index >= 0)
                {
                    notify = NOTIFY_REDRAW;
                    DsdNode newNode = null;
                    if (bOverwrites)
                    {
                        // An existing node on this step is moved to the clicked state instead of
                        // adding a second one.
                        newNode = GetNode(index);
                        newNode.SetNrFrom(nrFrom);
                        newNode.SetStateFrom(stateFrom);
                    }
                    else
                    {
                        // Otherwise a new node is created and inserted at the computed index,
                        // which keeps the primitive list ordered by step.
                        newNode = new DsdNode(nrFrom, stateFrom);
                        AddNode(newNode, index);
                    }
                    newNode.SetMarked(true);
                    // The capture point is stored in root-diagram coordinates; OnMouseMove and
                    // OnMouseUp convert it back and finish the drag of this node.
                    TransformCoordsFromRootDiagram(ref x, ref y);
                    Dsd.CaptureObject(newNode, x, y);
                }
            }
            if (notify != NOTIFY_NONE)
            {
                Dsd.MarkSymbolPageModified();
            }

            // In standard mode an unhandled click selects the diagram, and a click on the resize
            // area also captures it so OnMouseUp can change the step count.
            if (notify == NOTIFY_NONE && Dsd.GetMode() == DSD_MODE_STANDARD)
            {
                notify = NOTIFY_REDRAW;
                if (WF_GetClickArea(x, y) == CLICK_AREA_RESIZE)
                {
                    TransformCoordsFromRootDiagram(ref x, ref y);
                    Dsd.CaptureObject(this, x, y);
                }
                UnSelect();
                SetMarked(true);
            }
            if (notify != NOTIFY_NONE)
            {
                // Redraws so the marking box and any new node appear.
                UpdatePrimitives();
            }
            return notify;
        }

        /// <summary>
        /// Finishes a drag started elsewhere; the captured object's type and the current mode
        /// choose one branch: node move, signal-line routing, caption resize, connector point move,
        /// connection move, or step-count resize.
        /// </summary>
        public override int OnMouseUp(double x, double y)
        {
            int notify = base.OnMouseUp(x, y);
            if (notify != NOTIFY_NONE)
            {
                return notify;
            }
            // The release point snapped to the nearest step and state cell.
            int nrFrom = WF_MapX(x);
            int stateFrom = WF_MapY(y);
            Dsd_basic pCaptureObject;
            double xCapture, yCapture;
            Dsd.GetCaptureObject(out pCaptureObject, out xCapture, out yCapture);
            double xAbsolute = x;
            double yAbsolute = y;
            if (pCaptureObject != null && pCaptureObject is DsdNode)
            {
                if (Dsd.GetMode() == DSD_MODE_STANDARD || Dsd.GetMode() == DSD_MODE_DRAW_BOND)
                {
                    // A captured node is moved only when released inside this diagram, owned by
                    // it, and onto a free cell; otherwise no branch below matches a node and it is
                    // not moved.
                    if (PtInRect(x, y) && pCaptureObject.GetSuper() == this && GetNodeAt(nrFrom, stateFrom) == null)
                    {
                        Dsd.CaptureObject(null, -1, -1);
                        notify = NOTIFY_REDRAW;
                        bool b = false;
                        // The node is removed before the index search so its old slot does not
                        // shift the result; the overwrite flag is ignored and the node is always
                        // inserted.
                        RemovePrimitive(pCaptureObject);
                        int newIndex = WF_FindIntersection(nrFrom, stateFrom, out b);
                        DsdNode node = (DsdNode)pCaptureObject;
                        node.SetNrFrom(nrFrom);
                        node.SetStateFrom(stateFrom);
                        AddNode(node, newIndex);
                        UpdatePrimitives();
                        Dsd.MarkSymbolPageModified();
                        return notify;
                    }
                }
            }
            // In signal-connection mode a released signal line gets three new points that lead
            // from its start to the snapped cell.
            Dsd_SigLin line = pCaptureObject as Dsd_SigLin;
            if (line != null && Dsd.GetSignalIO() != null && Dsd.GetMode() == DSD_MODE_SIG_CONN && PtInRect(x, y))
            {
                notify = NOTIFY_REDRAW;
                Dsd.CaptureObject(null, -1, -1);
                Dsd_SigCon con = Dsd.GetSignalIO();

                // Start point of the signal line, converted into this diagram's coordinates.
                double x1 = line.WF_CalcX1();
                double y1 = line.WF_CalcY1();
                line.TransformToDiagram(ref x1, ref y1, this);
                // Target is the centre of the nearest grid cell.
                double x3 = GetXForStep(WF_MapX(x));
                double y3 = GetYForState(WF_MapY(y));
                double x2 = x1;
                // Both branches of the ternary give y2 = y3 - 0.5 * |x1 - x3|, a point above the
                // target by half the horizontal distance.
                double y2 = y3 + (x1 < x3 ? 0.5 : -0.5) * (x1 - x3);
                double xnew;
                double xlnew;
                double ylnew;
                // Example: start (0, 100), target (40, 20) gives y2 = 0 < 100, so the bends become
                // (20, 80) and (20, 40) before the target (40, 20). Otherwise the route runs
                // straight from the start down to y2 at x1, with an extra point halfway.
                if (y2 < y1)    // --|\ .. |Schritt
                {
                    double dhalf = (x1 + x3) / 2;
                    ylnew = (y1 + y3) / 2;
                    xnew = dhalf;
                    x2 = dhalf;
                    xlnew = (y1 + ylnew) / 2;
                    y2 = (y3 + ylnew) / 2;
                }
                else
                {
                    xlnew = (y1 + y2) / 2;
                    xnew = x1;
                }
                // xlnew is the y coordinate of the first new point; all three points are converted
                // into the connector's coordinates before they are appended.
                TransformToDiagram(ref xnew, ref xlnew, con);
                con.AddPodPoint(xnew, xlnew, 0);
                TransformToDiagram(ref x2, ref y2, con);
                con.AddPodPoint(x2, y2, 0);
                TransformToDiagram(ref x3, ref y3, con);
                con.AddPodPoint(x3, y3, 0);
                con.Changed();
                UnSelect();
                con.SetBondEdited(true);
                con.Rebuild();
            }
            else if (pCaptureObject != null && pCaptureObject is Dsd_Text && pCaptureObject.GetSuper() == this && ((Dsd_Text)pCaptureObject)._GetPosition() == -3 && PtInRect(x, y))
            {
                // A caption owned by this diagram is resized from the capture point to the release
                // point.
                Dsd_Text pOrigText = (Dsd_Text)pCaptureObject;
                // The capture point is stored in root coordinates and the release point is in this
                // diagram's coordinates, so each is converted from its own frame into the
                // caption's.
                GetRootDiagram().TransformToDiagram(ref xCapture, ref yCapture, pOrigText);
                TransformToDiagram(ref x, ref y, pOrigText);
                // The capture is released only when Resize reports a change.
                if (pOrigText.Resize(xCapture, yCapture, x, y) != NOTIFY_NONE)
                {
                    Dsd.CaptureObject(null, -1, -1);
                    notify = NOTIFY_REDRAW;
                }
            }
            else if (pCaptureObject != null && pCaptureObject is Dsd_SigConPoint && Dsd.GetMode() == DSD_MODE_STANDARD)
            {
                // A connector's start or end point is dragged along its line: the release point is
                // projected onto the nearest segment and stored as segment index plus relative
                // position.
                Dsd.CaptureObject(null, -1, -1);
                notify = NOTIFY_REDRAW;
                Dsd_SigCon con = (Dsd_SigCon)pCaptureObject.GetSuper();
                double xact = 0;
                double yact = 0;
                double xnext = 0;
                double ynext = 0;
                int index = 0;
                int curveData = 0;
                double rel = 0.5;
                TransformToDiagram(ref x, ref y, con);
                // WF_FindSegment returns through index the segment nearest to the release point.
                con.WF_FindSegment(ref x, ref y, ref index);
                con.WF_GetCoordinates(index, ref xact, ref yact, ref curveData);
                con.WF_GetCoordinates(index + 1, ref xnext, ref ynext, ref curveData);
                // rel is 1 at the segment's first point and 0 at the next, e.g. xact 0, xnext 100
                // and x 25 give (25 - 100) / (0 - 100) = 0.75. The y axis is used for
                // near-vertical segments, and 0.5 is kept when both axes are shorter than 0.01.
                if (Math.Abs(xact - xnext) > 0.01)
                {
                    rel = (x - xnext) / (xact - xnext);  // calculate relative position between last and next point
                }
                else if (Math.Abs(yact - ynext) > 0.01)
                {
                    rel = (y - ynext) / (yact - ynext);  // calculate relative position between last and next point
                }
                // The start point keeps rel at least 0.05 and the end point at most 0.95; the end
                // point records the segment's second point index.
                if ((object)con.GetStartPoint() == (object)pCaptureObject)
                {
                    if (rel < 0.05)
                    {
                        rel = 0.05;
                    }
                    con.SetStartPointIx(index);
                    con.SetStartPointPos(rel);
                }
                else
                {
                    if (rel > 0.95)
                    {
                        rel = 0.95;
                    }
                    con.SetEndPointIx(index + 1);
                    con.SetEndPointPos(rel);
                }
                con.Rebuild();
            }
            else if (pCaptureObject != null && pCaptureObject is Dsd_SigConConnection && Dsd.GetMode() == DSD_MODE_STANDARD)
            {
                // Same projection as for connector points, applied to a connection on the line,
                // with no clamping of rel.
                Dsd.CaptureObject(null, -1, -1);
                notify = NOTIFY_REDRAW;
                Dsd_SigConConnection pMovingConnection = (Dsd_SigConConnection)(pCaptureObject);
                Dsd_SigCon con = (Dsd_SigCon)(pMovingConnection.GetSuper());
                double xact = 0;
                double yact = 0;
                double xnext = 0;
                double ynext = 0;
                int index = 0;
                int curveData = 0;
                double rel = 0.5;
                TransformToDiagram(ref x, ref y, con);
                con.WF_FindSegment(ref x, ref y, ref index);
                con.WF_GetCoordinates(index, ref xact, ref yact, ref curveData);
                con.WF_GetCoordinates(index + 1, ref xnext, ref ynext, ref curveData);
                if (Math.Abs(xact - xnext) > 0.01)
                {
                    rel = (x - xnext) / (xact - xnext);  // calculate relative position between last and next point
                }
                else if (Math.Abs(yact - ynext) > 0.01)
                {
                    rel = (y - ynext) / (yact - ynext);  // calculate relative position between last and next point
                }
                // The connection is stored as the preceding point's index plus its relative
                // position on that segment.
                pMovingConnection.SetPrevRelPointNr(index);
                pMovingConnection.SetRelPos(rel);
                con.Rebuild();
            }
            else if (pCaptureObject != null && pCaptureObject is Dsd_Diag
                    && Dsd.GetMode() == DSD_MODE_STANDARD)	// resize Dsd
            {
                // The capture point, converted into the captured diagram's frame, decides whether
                // the drag began at the last column.
                xAbsolute = xCapture;
                GetRootDiagram().TransformToDiagram(ref xAbsolute, ref yAbsolute, pCaptureObject);
                nrFrom = WF_MapX(xAbsolute);
                Dsd.CaptureObject(null, -1, -1);
                // Only a drag that started at the last column changes the step count.
                if (nrFrom + 1 >= GetNumOfSteps())
                {
                    // The release x is rounded to a column, e.g. step width 50 and x 260 give (260
                    // + 25) / 50 = 5.7 → 5, so the count becomes 6. Max(0.000001, …) keeps a zero
                    // width from dividing by zero.
                    double stepWidth = Math.Max(0.000001, GetStepWidth());
                    nrFrom = (int)((x + 0.5 * stepWidth) / stepWidth);
                    // Column 0 or 1 is ignored, so a resize leaves at least 3 steps.
                    if (nrFrom > 1)
                    {
                        notify = NOTIFY_REDRAW;
                        ((Dsd_Diag)(pCaptureObject)).SetNumOfSteps(nrFrom + 1);
                    }
                }
            }
            // Any handled release marks the symbol page modified.
            if (notify != NOTIFY_NONE)
            {
                Dsd.MarkSymbolPageModified();
            }
            return notify;
        }

        public override int OnMouseMove(double x, double y)
        {
            int notify = base.OnMouseMove(x, y);
            if (notify != NOTIFY_NONE)
            {
                return notify;
            }
            // Moves outside the diagram are ignored after the base handler has had its turn.
            if (!PtInRect(x, y))
            {
                return NOTIFY_NONE;
            }
            Dsd_basic pObjectToMove;
            double xc, yc;
            Dsd.GetCaptureObject(out pObjectToMove, out xc, out yc);
            // In standard mode, with nothing captured or this diagram captured, only the resize
            // cursor is updated.
            if (Dsd.GetMode() == DSD_MODE_STANDARD)
            {
                if (pObjectToMove == null || pObjectToMove == this)
                {
                    double xpos, ypos;
                    // While this diagram is captured the cursor follows the capture point,
                    // converted from root coordinates, rather than the current pointer position.
                    if (pObjectToMove != null)
                    {
                        xpos = xc;
                        ypos = yc;
                        GetRootDiagram().TransformToDiagram(ref xpos, ref ypos, this);
                    }
                    else
                    {
                        xpos = x;
                        ypos = y;
                    }
                    if (WF_GetClickArea(xpos, ypos) == CLICK_AREA_RESIZE)
                    {
                        Dsd.SetCursor(CURSOR_RESIZE);
                        notify = NOTIFY_REDRAW;
                    }
                    return notify;
                }
            }
            // In draw-bond mode a red circle of radius 3 previews the cell a click would place a
            // node on.
            if (Dsd.GetDrawMode() == DSD_MODE_DRAW_BOND && GetNumOfStates() > 0)
            {
                notify = NOTIFY_REDRAW;
                double _xc = GetXForStep(WF_MapX(x));
                double _yc = GetYForState(WF_MapY(y));
                TransformToDiagram(ref _xc, ref _yc, Dsd.GetInstance());
                int size = 3;
                // The shared global draw context is cleared first, so only one preview exists at a
                // time.
                Dsd_basic.ResetGlobalDrawContext();
                Dsd_basic.WF_GetDrawcontext().AddEllipse(_xc - size, _yc - size, _xc + size, _yc + size, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Red, System.Drawing.Color.Red, 1);
            }
            else if (pObjectToMove != null && pObjectToMove is Dsd_SigLin && Dsd.GetSignalIO() != null
                    && Dsd.GetMode() == DSD_MODE_SIG_CONN && PtInRect(x, y))
            {
                // Previews the route OnMouseUp would create for a captured signal line, using the
                // same three-point geometry, drawn dotted in the Dsd instance's coordinates.
                notify = NOTIFY_REDRAW;
                Dsd_SigLin line = (Dsd_SigLin)pObjectToMove;
                double x1 = line.WF_CalcX1();
                double y1 = line.WF_CalcY1();
                line.TransformToDiagram(ref x1, ref y1, this);

                double x3 = GetXForStep(WF_MapX(x));
                double y3 = GetYForState(WF_MapY(y));
                double x2 = x1;
                double y2 = y3 + (x1 < x3 ? 0.5 : -0.5) * (x1 - x3);
                double xp;
                double yp;
                double xl;
                if (y2 < y1)    // --|\ .. |Schritt
                {
                    double dhalf = (x1 + x3) / 2;
                    yp = (y1 + y3) / 2;
                    xp = dhalf;
                    x2 = dhalf;
                    xl = (y1 + yp) / 2;
                    y2 = (y3 + yp) / 2;

                }
                else
                {
                    xl = (y1 + y2) / 2;
                    xp = x1;
                }
                // Unlike OnMouseUp, which converts only the three new points into the connector,
                // all four points including the line start are converted into Dsd instance
                // coordinates for drawing.
                TransformToDiagram(ref x1, ref y1, Dsd.GetInstance());
                TransformToDiagram(ref xp, ref xl, Dsd.GetInstance());
                TransformToDiagram(ref x2, ref y2, Dsd.GetInstance());
                TransformToDiagram(ref x3, ref y3, Dsd.GetInstance());
                Dsd_basic.ResetGlobalDrawContext();
                Dsd_basic.WF_GetDrawcontext().AddLine(x1, y1, xp, xl, System.Drawing.Drawing2D.DashStyle.Dot, System.Drawing.Color.Black, 1);
                Dsd_basic.WF_GetDrawcontext().AddLine(xp, xl, x2, y2, System.Drawing.Drawing2D.DashStyle.Dot, System.Drawing.Color.Black, 1);
                Dsd_basic.WF_GetDrawcontext().AddLine(x2, y2, x3, y3, System.Drawing.Drawing2D.DashStyle.Dot, System.Drawing.Color.Black, 1);
            }
            return notify;
        }

        public override void UpdatePrimitives()
        {
            // Rebuilds this diagram's draw list from scratch: marking box, step numbers, axis
            // arrows and transition lines.
            ResetDrawContext();
            // A hidden diagram keeps an empty draw list.
            if (GetBit(FLAG_HIDE_TEXT))
            {
                return;
            }
            if (IsMarked())
            {
                AddBox(0, 0, GetWidth(), GetHeight(), System.Drawing.Drawing2D.DashStyle.Solid, Dsd.gDsdMarked, Dsd.gDsdMarked, 1);
            }
            // Drawing numbering
            int end = 0;
            String zahlString = "";
            // Index of the last column; numbers are placed on columns from the start column up to
            // but not including it.
            int numofsteps = GetNumOfSteps() - 1;
            int stSPos = Math.Min(GetStartStepNo(), numofsteps);
            double stNo = GetStartNo();
            double zahlCopy = stNo;
            int numOfNumbers = GetNumOfNumbers();
            double stepWidth = GetNumberingStepWidth();
            System.Drawing.Font font = SHARED_RESOURCES.GetFont("Arial", 14, System.Drawing.FontStyle.Regular);
            int i;
            // Draws at most numOfNumbers labels; i advances and numOfNumbers decreases once per
            // label.
            for (i = stSPos; i < numofsteps && numOfNumbers > 0; numOfNumbers--)
            {
                // When the units digit drops below the previous number's, the number crossed a
                // multiple of ten and is shown in full, raised by 10 with a tick line. Otherwise
                // only stNo % 10 is shown. A numbering step of 10 always shows the full number.
                // Example, start 8 and step 1: "8", "9", "10" raised, "1", "2".
                if (((int)stNo - (((int)stNo) / 10) * 10) < ((int)zahlCopy % 10) && stepWidth != 10)
                {
                    end = 10;
                    zahlString = stNo.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (stepWidth != 10)
                {
                    end = 0;
                    double _stNo1 = (stNo % 10);
                    zahlString = _stNo1.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    end = 0;
                    zahlString = stNo.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
                }
                // With the loop flag the last label reads "<number> = <start number>", e.g. "12 =
                // 8", and is raised like a full number.
                if (GetLoop() && numOfNumbers == 1)
                {
                    end = 10;
                    zahlString = string.Format("{0} = {1}", stNo.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture), GetStartNo());
                }
                // Tick line rising 10 units from the bottom edge at the column of a raised label.
                if (end != 0)
                {
                    AddLine(i * GetStepWidth(), GetHeight(),
                            i * GetStepWidth(), GetHeight() - 10,
                            System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Black, 1);
                }
                // Text box centred on column i, one step width plus 20 wide, e.g. width 50 at i 3
                // spans 115 to 185.
                AddText((i - 1) * GetStepWidth() + (int)(0.5 * GetStepWidth()) - 10, GetHeight() - 16 - end,
                        i * GetStepWidth() + (int)(0.5 * GetStepWidth()) + 10, GetHeight() - end,
                        zahlString, font, TEXT_ALIGN_CENTER, System.Drawing.Color.Black);
                zahlCopy = stNo;
                i++;
                stNo += stepWidth;
            }
            // Drawing arrows
            if (GetDrawArrows())
            {
                // Fixed axis arrows in the top-left corner: a horizontal line from (10, 11) to
                // (70, 11) and a vertical one down to (10, 41), each ending in a filled triangle.
                double x0 = 10;
                double y0 = 11;
                double x1 = 70;
                double y1 = y0;
                double x2 = x0;
                double y2 = 41;
                AddLine(x0, y0, x1, y1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Black, 2);
                AddLine(x0, y0, x2, y2, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Black, 2);
                double xp0 = 0, yp0 = 0, xp1 = 0, yp1 = 0;
                // DefineCrossPoints returns through its ref arguments the two base corners of the
                // triangle that forms the arrow head.
                DefineCrossPoints(x0, y0, x1, y1, 13, 6, ref xp0, ref yp0, ref xp1, ref yp1);
                AddTriangle(x1 + 1, y1, xp0, yp0, xp1, yp1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Black, System.Drawing.Color.Black, 1);
                DefineCrossPoints(x0, y0, x2, y2, 13, 6, ref xp0, ref yp0, ref xp1, ref yp1);
                AddTriangle(x2, y2 + 1, xp0, yp0, xp1, yp1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Black, System.Drawing.Color.Black, 1);
            }
            // Drawing transitions
            DsdNode node0 = null;
            // Transitions need at least two nodes; consecutive nodes in primitive order, which is
            // step order, are joined by one line each.
            DsdNode node1 = null;
            i = -1;
            i = WF_FindNextNode(ref node0, i);
            i = WF_FindNextNode(ref node1, i);
            if (node1 != null)
            {
                // Node centre, taken as half the node width for both coordinates, converted into
                // this diagram's frame.
                double x0 = node0.GetWidth() / 2;
                double y0 = x0;
                node0.TransformToDiagram(ref x0, ref y0, this);
                System.Drawing.Drawing2D.DashStyle dashStyle = GetLineStyle();
                do
                {
                    double x1 = node1.GetWidth() / 2;
                    double y1 = x1;
                    node1.TransformToDiagram(ref x1, ref y1, this);
                    // A flat segment on the base state is drawn 3 wide; every other segment is 5
                    // wide.
                    AddLine(x0, y0, x1, y1, dashStyle, lineColor, y0 == y1 && node1.GetStateFrom() == GetBaseState() ? 3 : 5);
                    x0 = x1;
                    y0 = y1;
                    node0 = node1;
                    // Stops when WF_FindNextNode returns -1 after the last node.
                    i = WF_FindNextNode(ref node1, i);
                }
                while (i > -1);
            }
        }

        /// <summary>
        /// Nearest column for an x relative to the diagram, e.g. step width 50 and x 130 give (130
        /// + 25) / 50 = 3.1 → 3. Clamped to 0 … steps - 1 so drops beyond the edges land on the
        /// outer columns.
        /// </summary>
        public int WF_MapX(double x)
        {
            double stepWidth = GetStepWidth();
            int nrFrom = (int)((x + 0.5 * stepWidth) / stepWidth);
            return Math.Max(0, Math.Min(nrFrom, GetNumOfSteps() - 1));
        }

        /// <summary>
        /// Inverse of GetYForState with rounding: height 120 and 3 states give h 100, so y 60 maps
        /// to (50 * 2 / 100) + 0.5 = 1.5 → 1. Max(0.001, …) keeps a small height from dividing by
        /// zero, and the result is clamped to 0 … states - 1.
        /// </summary>
        public int WF_MapY(double y)
        {
            double h = Math.Max(0.001, GetHeight() - 20);
            int stateIndex = (int)((GetHeight() - 10 - y) * (GetNumOfStates() - 1) / h + 0.5);
            return Math.Max(0, Math.Min(stateIndex, GetNumOfStates() - 1));
        }

        /// <summary>
        /// Deletes nodes whose state or step no longer fits the current counts, rebuilds the
        /// remaining nodes, then redraws.
        /// </summary>
        public void WF_DeleteElementsAndPrepareToMe()
        {
            if (WF_GetPrimitives() != null)
            {
                // Nodes to delete are collected first and deleted after the loop, because deleting
                // during the foreach would change the list being enumerated.
                List<Dsd_basic> _delelements = null;
                foreach (Dsd_basic element in WF_GetPrimitives())
                {
                    DsdNode node = element as DsdNode;
                    if (node != null)
                    {
                        if (node.GetStateFrom() >= GetNumOfStates() || node.GetNrFrom() >= GetNumOfSteps())
                        {
                            if (_delelements == null)
                            {
                                _delelements = new List<Dsd_basic>();
                            }
                            _delelements.Add(element);
                        }
                        else
                        {
                            node.Rebuild();
                        }
                    }
                }
                if (_delelements != null)
                {
                    foreach (Dsd_basic delement in _delelements)
                    {
                        delement.Delete_GObject();
                    }
                }
            }
            UpdatePrimitives();
        }
        #endregion

        #region Read and Write
        /// <summary>
        /// Expects the ID list and then exactly eight keyword/value pairs in a fixed order; any
        /// missing or out-of-order keyword or missing value makes the method return false. Each
        /// value token is converted with Token2Int or Token2Double, passing 1 as second argument.
        /// </summary>
        public override bool WF_ReadElementContent(string[] args, ref int pos, Dictionary<int, Dsd_basic> objectOfId)
        {
            if (!WF_ReadIDList(args, ref pos, objectOfId))
            {
                return false;
            }
            string tokKeyWord;
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "numOfStates":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            numOfStates = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "baseState":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            baseState = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "startStepPos":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            startStepPos = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "startNo":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            startNo = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "numOfNumbers":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            numOfNumbers = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "numberingStepWidth":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            numberingStepWidth = Dsd_basic.Token2Double(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "loop":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            // The "loop" value is stored as the whole flags word, so it carries
                            // the arrow and grid bits as well.
                            flags = Dsd_basic.Token2Int(token, 1);
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            // A set BIT_MARK_GRID turns on drawing of both grids.
            if (Dsd_basic.GetBit(flags, BIT_MARK_GRID))
            {
                // display grid lines horizontally and vertically
                SetDrawHorizontalGrid(true);
                SetDrawVerticalGrid(true);
            }
            switch (tokKeyWord = Dsd_basic.NextToken(args, ref pos))
            {
                case "lineColor":
                    {
                        String token = Dsd_basic.NextToken(args, ref pos);
                        if (token != null)
                        {
                            // The colour is stored as an integer and mapped through
                            // ConvertLegacyColor.
                            lineColor = Dsd_basic.ConvertLegacyColor(Dsd_basic.Token2Int(token, 1));
                            break;
                        }
                        return false;
                    }
                default:
                    return false;
            }
            // Reached only when all eight keywords were read in order.
            return true;
        }

        /// <summary>
        /// Fills the diagram from an XML element whose attribute names match what Write emits, then
        /// reads caption, signal, node and signal-line-point children. Always returns 0.
        /// </summary>
        public int Read(XElement node, Dsd dsd, ref int linkstart, Dictionary<int, Dsd_basic> objectOfId, int diagIndex)
        {
            // Base attributes are read first; the diagram attributes follow.
            Read(node);
            // The state count is at least 2, defaulting to 2 when the attribute is absent.
            numOfStates = Math.Max(2, Dsd_basic.Token2Int(node.Attribute("state-count")?.Value, 2));
            baseState = Dsd_basic.Token2Int(node.Attribute("base-state")?.Value, 0);
            // baseState is clamped into the valid row range, e.g. 5 with 3 states becomes 2 and -1
            // becomes 0.
            if (baseState < 0)
            {
                baseState = 0;
            }
            else if (baseState >= numOfStates)
            {
                baseState = numOfStates - 1;
            }
            // Arrows are only switched on here, so bits already in flags stay set when the
            // attribute is missing or false.
            string s = node.Attribute("show-arrows")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "true")
            {
                Dsd_basic.SetBit(ref flags, BIT_DRAW_ARROWS, true);
            }
            // A "false" for show-grid clears both grid bits, and the per-axis attributes can clear
            // one; bits already set stay set otherwise.
            s = node.Attribute("show-grid")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "false")
            {
                Dsd_basic.SetBit(ref flags, BIT_HIDE_GRID_H, false);
                Dsd_basic.SetBit(ref flags, BIT_HIDE_GRID_V, false);
            }
            s = node.Attribute("show-grid-horizontal")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "false")
            {
                Dsd_basic.SetBit(ref flags, BIT_HIDE_GRID_H, false);
            }
            s = node.Attribute("show-grid-vertical")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "false")
            {
                Dsd_basic.SetBit(ref flags, BIT_HIDE_GRID_V, false);
            }
            // Captions stay hidden unless their attribute is "true".
            bool draw_text0 = false;
            s = node.Attribute("show-text1")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "true")
            {
                draw_text0 = true;
            }
            bool draw_text1 = false;
            s = node.Attribute("show-text2")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "true")
            {
                draw_text1 = true;
            }
            s = node.Attribute("linecolor")?.Value;
            if (!string.IsNullOrWhiteSpace(s))
            {
                // The colour is a signed ARGB integer as written by lineColor.ToArgb(); the
                // current colour's value is passed as fallback.
                int argb = Dsd_basic.Token2Int(s, lineColor.ToArgb());
                lineColor = System.Drawing.Color.FromArgb(argb);
            }
            s = node.Attribute("line-dash")?.Value;
            if (!string.IsNullOrWhiteSpace(s))
            {
                SetLineStyle(Dsd_basic.ConvertToLineStyle(s));
            }
            s = node.Attribute("loop")?.Value;
            if (!string.IsNullOrWhiteSpace(s) && s.ToLower() == "true")
            {
                Dsd_basic.SetBit(ref flags, BIT_LOOP, true);
            }
            // Numbering settings; start-number is parsed as a double and truncated to an int.
            numOfNumbers = Dsd_basic.Token2Int(node.Attribute("count")?.Value, 0);
            startStepPos = Dsd_basic.Token2Int(node.Attribute("start-column-number")?.Value, 0);
            startNo = (int)Dsd_basic.Token2Double(node.Attribute("start-number")?.Value, 1);
            numberingStepWidth = Dsd_basic.Token2Double(node.Attribute("stepwidth")?.Value, 1);
            IEnumerable<XElement> list = node.Elements();
            // Without child elements no caption, node or signal is read.
            if (list == null || list.Count() < 1)
            {
                return 0;
            }
            // Origin of this diagram in the drawing's coordinates, handed to each signal reader.
            double dsdx = 0;
            double dsdy = 0;
            TransformToDiagram(ref dsdx, ref dsdy, dsd);
            foreach (XElement childNode in list)
            {
                if (childNode.Name == "textbox")
                {
                    // Position -1 selects the first caption and -2 the second; any other value or
                    // a missing caption leaves the element unused.
                    int textid = Dsd_basic.Token2Int(childNode.Attribute("position")?.Value, 1);
                    if (textid == -1)
                    {
                        Dsd_Text t0 = GetPrimitive(0) as Dsd_Text;
                        if (t0 != null)
                        {
                            t0.Read(childNode);
                            t0.SetBit(FLAG_HIDE_TEXT, !draw_text0);
                            // After reading, the position is reset to -3, the value the caption
                            // checks in OnMouseUp rely on.
                            t0._SetPosition(-3);
                            continue;
                        }
                    }
                    if (textid == -2)
                    {
                        Dsd_Text t1 = GetPrimitive(1) as Dsd_Text;
                        if (t1 != null)
                        {
                            t1.Read(childNode);
                            t1.SetBit(FLAG_HIDE_TEXT, !draw_text1);
                            t1._SetPosition(-3);
                            continue;
                        }
                    }
                }
                else if (childNode.Name == "signal")
                {
                    // Each signal element becomes a new signal line, read relative to this
                    // diagram's origin.
                    Dsd_SigLin con = new Dsd_SigLin(true);
                    con.Read(childNode, dsdx, dsdy, dsd, ref linkstart, objectOfId, diagIndex);
                }
                else if (childNode.Name == "node")
                {
                    // The node is added before it reads its data, so nodes land in the primitive
                    // list in file order.
                    DsdNode dn = new DsdNode();
                    AddPrimitive(dn);
                    dn.Read(childNode);
                }
                else if (childNode.Name == "signal-line-point")
                {
                    Dsd_SigCon.ReadPoint(childNode, dsd, this, ref linkstart, objectOfId, diagIndex);
                }
            }
            return 0;
        }

        private void WritePoint(XElement node, Dsd_SigCon.Point point)
        {
            // This diagram's own position, size and three flags are saved, temporarily replaced
            // with the point's values so base.Write emits the point's geometry, and restored
            // afterwards.
            double xSave = x;
            double ySave = y;
            double widthSave = width;
            double heightSave = height;
            bool bHideUnused = GetBit(FLAG_HIDE_ELEMENT);
            bool bDrawBorder = GetBit(FLAG_DRAW_BORDER);
            bool bHideResizeMarks = GetBit(FLAG_HIDE_RESIZE_MARKS);
            // The point is converted from the drawing's coordinates into this diagram's before it
            // is written.
            Dsd.dsd.TransformToDiagram(ref point.x, ref point.y, this);
            x = point.x;
            y = point.y;
            // Points with a connection are written 10 units wide, free points 8.
            if (point.connection1 != null || point.connection2 != null)
            {
                width = height = 10;
            }
            else
            {
                width = height = 8;
            }
            SetBit(FLAG_HIDE_ELEMENT, true);
            SetBit(FLAG_DRAW_BORDER, true);
            SetBit(FLAG_HIDE_RESIZE_MARKS, false);
            base.Write(node);
            x = xSave;
            y = ySave;
            width = widthSave;
            height = heightSave;
            SetBit(FLAG_HIDE_ELEMENT, bHideUnused);
            SetBit(FLAG_DRAW_BORDER, bDrawBorder);
            SetBit(FLAG_HIDE_RESIZE_MARKS, bHideResizeMarks);

            node.Add(new XAttribute("is-signal-connector", "False"));
            // connection1 takes precedence; connection2 is written only when connection1 is null.
            if (point.connection1 != null)
            {
                node.Add(new XAttribute("is-signal-line-connection", "True"));
                node.Add(new XAttribute("signal-line-connection-type", Dsd_SigCon.ConvConToString(point.connection1.GetClassType())));
                if (point.connection1.GetPrevPoint() != null)
                {
                    node.Add(new XAttribute("relative-pos", Dsd_basic.Double2String(point.connection1.GetRelPos())));
                    node.Add(new XAttribute("previous-relative-point-number", point.connection1.GetPrevPointIndex().ToString()));
                }
            }
            else if (point.connection2 != null)
            {
                node.Add(new XAttribute("is-signal-line-connection", "True"));
                node.Add(new XAttribute("signal-line-connection-type", Dsd_SigCon.ConvConToString(point.connection2.GetClassType())));
                if (point.connection2.GetPrevPoint() != null)
                {
                    node.Add(new XAttribute("relative-pos", Dsd_basic.Double2String(point.connection2.GetRelPos())));
                    node.Add(new XAttribute("previous-relative-point-number", point.connection2.GetPrevPointIndex().ToString()));
                }
            }
            else
            {
                node.Add(new XAttribute("is-signal-line-connection", "False"));
                node.Add(new XAttribute("relative-pos", "0"));
                node.Add(new XAttribute("previous-relative-point-number", "0"));
            }

            // Coordinates are also written relative to the step width and diagram height, e.g. x
            // 150 with step width 50 gives 3; Max(1, …) keeps a zero divisor out.
            node.Add(new XAttribute("x-rel", Dsd_basic.Double2String(point.x / Math.Max(1, GetStepWidth()))));
            node.Add(new XAttribute("y-rel", Dsd_basic.Double2String(point.y / Math.Max(1, GetHeight()))));

            node.Add(new XAttribute("signal-line-id", point.line.id.ToString()));
            node.Add(new XAttribute("points-index", point.index.ToString()));
            if (point.connection1 != null)
            {
                node.Add(new XAttribute("connection-signal-line-id", point.connection1.GetSuper().id.ToString()));
            }
            else if (point.connection2 != null)
            {
                node.Add(new XAttribute("connection-signal-line-id", point.connection2.GetSuper().id.ToString()));
            }
        }

        /// <summary>
        /// The parameters x and y hide the inherited fields, so the diagram's own geometry is
        /// reached through base.
        /// </summary>
        private void WritePoint(XElement node, Dsd_SigConConnection connection, double x, double y)
        {
            double xSave = base.x;
            double ySave = base.y;
            double widthSave = base.width;
            double heightSave = base.height;
            bool bHideUnused = GetBit(FLAG_HIDE_ELEMENT);
            bool bDrawBorder = GetBit(FLAG_DRAW_BORDER);
            bool bHideResizeMarks = GetBit(FLAG_HIDE_RESIZE_MARKS);
            // The connection's centre, given in the drawing's coordinates, is converted into this
            // diagram's coordinates.
            Dsd.dsd.TransformToDiagram(ref x, ref y, this);
            base.x = x;
            base.y = y;
            // Connections are always written 10 units wide, like connected points.
            base.width = base.height = 10;
            SetBit(FLAG_HIDE_ELEMENT, true);
            SetBit(FLAG_DRAW_BORDER, true);
            SetBit(FLAG_HIDE_RESIZE_MARKS, false);
            base.Write(node);
            base.x = xSave;
            base.y = ySave;
            base.width = widthSave;
            base.height = heightSave;
            SetBit(FLAG_HIDE_ELEMENT, bHideUnused);
            SetBit(FLAG_DRAW_BORDER, bDrawBorder);
            SetBit(FLAG_HIDE_RESIZE_MARKS, bHideResizeMarks);

            node.Add(new XAttribute("is-signal-connector", "False"));
            node.Add(new XAttribute("is-signal-line-connection", "True"));
            node.Add(new XAttribute("signal-line-connection-type", Dsd_SigCon.ConvConToString(connection.GetClassType())));
            node.Add(new XAttribute("relative-pos", Dsd_basic.Double2String(connection.GetRelPos())));
            node.Add(new XAttribute("previous-relative-point-number", connection.GetPrevPointIndex().ToString()));

            node.Add(new XAttribute("x-rel", Dsd_basic.Double2String(x / Math.Max(1, GetStepWidth()))));
            node.Add(new XAttribute("y-rel", Dsd_basic.Double2String(y / Math.Max(1, GetHeight()))));
            node.Add(new XAttribute("connection-signal-line-id", connection.GetSuper().id.ToString()));
        }

        /// <summary>
        /// Writes the diagram's settings, visible captions, signal lines, signal-line points and
        /// nodes into node. Points and connections that belong to this diagram are removed from the
        /// shared lists, so later calls for other diagrams do not write them again.
        /// </summary>
        public void Write(XElement node, int nDiagIndex, List<Dsd_SigLin> signalLines, List<Dsd_SigCon.Point> pointList, List<Dsd_SigConConnection> connectionPoints)
        {
            // Nothing is written, not even the base attributes, while Dsd.dsd is null.
            if (Dsd.dsd == null)
            {
                return;
            }
            base.Write(node);
            node.Add(new XAttribute("base-state", baseState.ToString()));
            node.Add(new XAttribute("show-arrows", Dsd_basic.GetBit(flags, BIT_DRAW_ARROWS) ? "True" : "False"));
            node.Add(new XAttribute("show-grid-vertical", Dsd_basic.GetBit(flags, BIT_HIDE_GRID_V) ? "True" : "False"));
            node.Add(new XAttribute("show-grid-horizontal", Dsd_basic.GetBit(flags, BIT_HIDE_GRID_H) ? "True" : "False"));
            // Each caption is written only when visible; the show-text attributes record
            // visibility and are "False" when the caption is missing.
            bool text1 = false;
            Dsd_Text text0 = GetPrimitive(0) as Dsd_Text;
            if (text0 != null)
            {
                text1 = !text0.GetBit(FLAG_HIDE_TEXT);
                node.Add(new XAttribute("show-text1", text1 ? "True" : "False"));
                if (text1)
                {
                    XElement _text = new XElement("textbox");
                    node.Add(_text);
                    text0.Write(_text, true, false, false, false);
                }
            }
            else
            {
                node.Add(new XAttribute("show-text1", "False"));
            }
            bool text2 = false;
            Dsd_Text text1obj = GetPrimitive(1) as Dsd_Text;
            if (text1obj != null)
            {
                text2 = !text1obj.GetBit(FLAG_HIDE_TEXT);
                node.Add(new XAttribute("show-text2", text2 ? "True" : "False"));
                if (text2)
                {
                    XElement _text = new XElement("textbox");
                    node.Add(_text);
                    text1obj.Write(_text, true, false, false, false);
                }
            }
            else
            {
                node.Add(new XAttribute("show-text2", "False"));
            }
            // Only signal lines whose diagram index equals nDiagIndex are written here.
            foreach (Dsd_SigLin currentSigCon in signalLines)
            {
                if (currentSigCon.WF_GetDiagIndex() == nDiagIndex)
                {
                    XElement _signal = new XElement("signal");
                    node.Add(_signal);
                    currentSigCon.Write(_signal, this, pointList);
                }
            }
            // A point belongs to this diagram when its y falls into this diagram's band; it is
            // flagged and removed from the list after the loop.
            foreach (Dsd_SigCon.Point point in pointList)
            {
                if (Dsd.dsd.WF_GetDiagIndex(point.y) == nDiagIndex)
                {
                    point.remove = true;
                    XElement _signalLinePoint = new XElement("signal-line-point");
                    node.Add(_signalLinePoint);
                    WritePoint(_signalLinePoint, point);
                }
            }
            // Iterates backwards so that RemoveAt does not shift entries that are still to be
            // visited.
            for (int i = connectionPoints.Count - 1; i >= 0; --i)
            {
                Dsd_SigConConnection current = connectionPoints[i];
                // Centre of the connection in its connector's frame, converted into the drawing's
                // coordinates to decide which diagram it belongs to.
                double relX = current.GetXPos() + 0.5 * current.GetWidth();
                double relY = current.GetYPos() + 0.5 * current.GetHeight();
                current.GetSuper().TransformToDiagram(ref relX, ref relY, Dsd.dsd);
                if (Dsd.dsd.WF_GetDiagIndex(relY) == nDiagIndex)
                {
                    XElement _signalLinePoint = new XElement("signal-line-point");
                    node.Add(_signalLinePoint);
                    WritePoint(_signalLinePoint, current, relX, relY);
                    connectionPoints.RemoveAt(i);
                }
            }
            // Drops the points written above, iterating backwards for the same reason.
            for (int i = pointList.Count - 1; i >= 0; --i)
            {
                if (pointList[i].remove == true)
                {
                    pointList.RemoveAt(i);
                }
            }
            // The colour is stored as an ARGB integer, which Read turns back with Color.FromArgb.
            node.Add(new XAttribute("linecolor", lineColor.ToArgb().ToString()));
            node.Add(new XAttribute("line-dash", Dsd_basic.ConvertToString(GetLineStyle())));
            node.Add(new XAttribute("loop", Dsd_basic.GetBit(flags, BIT_LOOP) ? "True" : "False"));
            node.Add(new XAttribute("count", numOfNumbers.ToString()));
            node.Add(new XAttribute("start-column-number", startStepPos.ToString()));
            node.Add(new XAttribute("start-number", Dsd_basic.Double2String(startNo)));
            node.Add(new XAttribute("state-count", numOfStates.ToString()));
            node.Add(new XAttribute("stepwidth", Dsd_basic.Double2String(numberingStepWidth)));
            if (WF_GetPrimitives() == null)
            {
                return;
            }
            // Nodes are written in primitive order, which is step order, with a running index
            // starting at 0.
            int i2 = 0;
            foreach (Dsd_basic basicObj in WF_GetPrimitives())
            {
                DsdNode node2 = basicObj as DsdNode;
                if (node2 != null)
                {
                    XElement _basicObj = new XElement("node");
                    node.Add(_basicObj);
                    node2.Write(_basicObj, i2++);
                }
            }
        }
        #endregion
    }
}
