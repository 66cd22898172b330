/*
 * Provides an editable map of solar systems: OnPaint draws each system as a dot coloured by
 * physical type, warps as lines between systems, and marks the selection and drag feedback. Mouse
 * handlers share state fields (the press point, the drag flags, the warp origin) that DoMouseMove
 * also reads, so a press, the moves after it and the release act as one gesture. In SelectMulti
 * mode, a left drag makes a rectangle selection or moves the selected systems, and a right drag
 * makes a warp. Delete removes the selected systems or the selected warp. Edits change the bound
 * list and objects in place and raise QuadrantChanged; changes to the selection raise
 * SelectionChanged through OnSelectionChanged.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Genesis.SE5;

namespace Genesis.Forms
{
    internal class QuadrantControl : Control
    {
        // Number of display pixels for one quadrant unit
        const float DefaultViewScale = 10.0f;

        /// <summary>
        /// SetBinding stores the caller's list reference, so removing systems with Delete and
        /// moving systems change that same list.
        /// </summary>
        List<SolarSystem> _systems = new List<SolarSystem>();
        GameData _gameData;

        /// <summary>
        /// Selected systems, held without duplicates: every path that adds checks Contains first or
        /// clears the list beforehand.
        /// </summary>
        private List<SolarSystem> _selection = new List<SolarSystem>();
        private SelectionList _selectionObj;

        private QuadrantClickMode _clickMode;

        public QuadrantControl()
        {
            // User painting with double buffering keeps the full repaint in OnPaint from
            // flickering; Selectable lets the control take focus so OnKeyDown receives Delete.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// Resets the selection and the selected warp because they may refer to systems that are
        /// not in the new list; SelectionChanged is not raised here.
        /// </summary>
        public void SetBinding(List<SolarSystem> systems, GameData gameData)
        {
            _systems = systems;
            _gameData = gameData;

            _selectedWarp = null;
            _selection.Clear();

            Invalidate();
        }

        public event EventHandler QuadrantChanged;

        public event EventHandler SelectionChanged;

        [DefaultValue(QuadrantClickMode.SelectMulti)]
        public QuadrantClickMode ClickMode
        {
            get { return _clickMode; }
            set
            {
                _clickMode = value;
                // A crosshair signals that clicks report quadrant positions instead of selecting.
                Cursor = (_clickMode == QuadrantClickMode.FireEvent) ? Cursors.Cross : Cursors.Arrow;
            }
        }

        public event QuadrantClickEventHandler QuadrantClicked;

        /// <summary>
        /// Public field: assigning it does not repaint, so the caller must Invalidate afterwards.
        /// </summary>
        public float ViewScale = DefaultViewScale;

        private PointF ToViewCoordinates(SolarSystem system)
        {
            // Quadrant units map linearly to pixels; with the default scale of 10, a system at
            // (5,7) is drawn at (50,70).
            float x = system.X * ViewScale;
            float y = system.Y * ViewScale;
            return new PointF(x, y);
        }

        private Point ToQuadrantCoordinates(Point p)
        {
            // The casts truncate toward zero, so with scale 10 pixel (57,-3) becomes quadrant
            // (5,0).
            return new Point((int)(p.X / ViewScale), (int)(p.Y / ViewScale));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Brush yellowBrush = new SolidBrush(Color.Yellow);
            Brush greenBrush = new SolidBrush(Color.Green);
            Brush purpleBrush = new SolidBrush(Color.FromArgb(128, 0, 255));
            Brush grayBrush = new SolidBrush(Color.LightGray);
            Pen whitePen = new Pen(Color.White, 2);
            Pen grayPen = new Pen(Color.LightGray);

            e.Graphics.Clear(Color.Black);

            // Systems and warps are drawn only when a list is bound, but the selection loop below
            // runs in either case because _selection is never null.
            if (_systems != null)
            {
                // Draw warps
                foreach (SolarSystem system in _systems)
                {
                    // Each warp point adds a line from its system to the warp's SolarSystemA; when
                    // the point's own system is SolarSystemA, the other != system test skips the
                    // line.
                    PointF pt1 = ToViewCoordinates(system);
                    foreach (StellarObject obj in system.ObjectList)
                    {
                        WarpPoint warp = obj as WarpPoint;
                        if (warp != null)
                        {
                            SolarSystem other = warp.Warp.SolarSystemA;
                            PointF pt2 = ToViewCoordinates(other);

                            if (other != system)
                            {
                                e.Graphics.DrawLine(grayPen, pt1, pt2);
                            }
                        }
                    }
                }

                // Draw selected warp
                if (_selectedWarp != null)
                {
                    // Drawn after all gray warp lines so the thicker white line lies on top of
                    // them.
                    PointF p1 = ToViewCoordinates(_selectedWarp.SolarSystemA);
                    PointF p2 = ToViewCoordinates(_selectedWarp.SolarSystemB);
                    e.Graphics.DrawLine(whitePen, p1, p2);
                }

                foreach (SolarSystem system in _systems)
                {
                    PointF pt = ToViewCoordinates(system);
                    Brush brush;
                    if (system.SystemType == null)
                    {
                        brush = grayBrush;
                    }
                    else
                    {
                        switch (system.SystemType.PhysicalType)
                        {
                            case SystemPhysicalType.Normal: brush = yellowBrush; break;
                            case SystemPhysicalType.Nebulae: brush = greenBrush; break;
                            case SystemPhysicalType.BlackHole: brush = purpleBrush; break;
                            default: brush = grayBrush; break;
                        }
                    }

                    // A 6x6 dot centred on the system's position; the selection box below is 12x12
                    // on the same centre, so it frames the dot.
                    e.Graphics.FillEllipse(brush, (pt.X - 3), (pt.Y - 3), 6, 6);
                }
            }

            // Draw selection
            foreach (SolarSystem system in _selection)
            {
                PointF pt = ToViewCoordinates(system);
                e.Graphics.DrawRectangle(System.Drawing.SystemPens.HighlightText, (pt.X - 6), (pt.Y - 6), 12, 12);
            }

            yellowBrush.Dispose();
            greenBrush.Dispose();
            purpleBrush.Dispose();
            grayBrush.Dispose();
            grayPen.Dispose();
            whitePen.Dispose();

            // Draw selection rectangle
            if (_selecting)
            {
                Pen rectPen = new Pen(Color.White);
                rectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // GDI+ DrawRectangle covers width+1 by height+1 pixels, so subtracting one keeps
                // the dashed outline inside _selectionRect, the area that DoMouseMove invalidates.
                e.Graphics.DrawRectangle(rectPen, _selectionRect.X, _selectionRect.Y, (_selectionRect.Width - 1), (_selectionRect.Height - 1));
                rectPen.Dispose();
            }

            // Feedback line for a right-button drag, from the origin system to the current
            // pointer.
            if (_warpOrigin != null)
            {
                Pen warpPen = new Pen(Color.FromArgb(128, 128, 255));
                e.Graphics.DrawLine(warpPen, _warpOriginPt, _warpDestPt);
                warpPen.Dispose();
            }
        }

        /// <summary>
        /// Gesture state: _mouseDownPoint and _isLeftDown are set on a left press; _selecting and
        /// _moving choose which drag is active; _moveOrigin is the pixel position the last applied
        /// move step was measured from.
        /// </summary>
        private Point _mouseDownPoint;
        private Rectangle _selectionRect;
        private bool _isLeftDown;
        private bool _isRightDown;
        private bool _selecting;
        private bool _moving;
        private Point _moveOrigin;

        /// <summary>
        /// Non-null only during a right drag that began on a system; DoMouseMove and OnPaint test
        /// it to see that a warp drag is active.
        /// </summary>
        private SolarSystem _warpOrigin;
        private Point _warpOriginPt;
        private Point _warpDestPt;

        private SolarSystem HitTest(Point p)
        {
            // Compared with squared pixel distances, so a system is hit when the pointer is within
            // 12 pixels of its centre.
            const float HitTestDistance = 144.0f;

            SolarSystem result = null;

            float maxDiff = 999;

            foreach (SolarSystem system in _systems)
            {
                PointF pt = ToViewCoordinates(system);
                // Squared distance avoids a square root; system at view (50,50), click at (58,55)
                // gives 64+25=89, a hit, while a click at (60,60) gives 200, a miss.
                float diff = ((pt.X - p.X) * (pt.X - p.X)) + ((pt.Y - p.Y) * (pt.Y - p.Y));

                if (diff < maxDiff)
                {
                    maxDiff = diff;
                    result = system;
                }
            }

            // Returns the closest system, or null if even the closest lies outside the radius.
            return (maxDiff <= HitTestDistance) ? result : null;
        }

        private void OnSelectionChanged()
        {
            Invalidate();
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus on click makes later Delete presses reach OnKeyDown.
            this.Focus();

            if (_systems == null)
            {
                return;
            }

            if (_clickMode == QuadrantClickMode.SelectMulti)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Capture keeps move and release events coming here when the pointer leaves
                    // the control during a drag.
                    Capture = true;
                    _mouseDownPoint = e.Location;
                    _isLeftDown = true;
                    SolarSystem hitSystem = HitTest(e.Location);
                    // The SizeAll cursor, set by DoMouseMove only while hovering a selected system
                    // with no Shift or Ctrl held, acts as the flag that this press starts a move.
                    if ((hitSystem != null) && (Cursor == Cursors.SizeAll) && (_selection.Contains(hitSystem)))
                    {
                        _moving = true;
                        _moveOrigin = e.Location;
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // A right press away from any system does not start a warp drag, and the
                    // matching release then does nothing.
                    SolarSystem hitSystem = HitTest(e.Location);
                    if (hitSystem != null)
                    {
                        _isRightDown = true;
                        Capture = true;
                        _warpOrigin = hitSystem;
                        PointF pt = ToViewCoordinates(hitSystem);
                        _warpOriginPt = new Point((int)pt.X, (int)pt.Y);
                        // The destination starts at the origin so the first paint shows a
                        // zero-length line.
                        _warpDestPt = _warpOriginPt;
                    }
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (_systems == null)
            {
                return;
            }

            if (_clickMode == QuadrantClickMode.SelectMulti)
            {
                if ((e.Button == MouseButtons.Left) && (_isLeftDown))
                {
                    // Modifiers are read at release time, so Shift or Ctrl pressed during the drag
                    // still counts.
                    Keys key = Control.ModifierKeys;
                    if (_selecting)
                    {
                        _selectionRect = MakeRect(_mouseDownPoint, e.Location);
                        // Without Shift the rectangle replaces the selection; with Shift it adds
                        // to it.
                        if ((key & Keys.Shift) == 0)
                        {
                            _selection.Clear();
                        }
                        _selectedWarp = null;
                        Point p1 = ToQuadrantCoordinates(_selectionRect.Location);
                        // Selection is half-open in quadrant units; with scale 10, a drag from
                        // (15,25) to (47,63) gives p1=(1,2) and p2=(4,6), selecting systems with X
                        // 1 to 3 and Y 2 to 5.
                        Point p2 = ToQuadrantCoordinates(new Point(_selectionRect.Right, _selectionRect.Bottom));
                        foreach (SolarSystem system in _systems)
                        {
                            if ((system.X >= p1.X) && (system.X < p2.X) && (system.Y >= p1.Y) && (system.Y < p2.Y))
                            {
                                if (!_selection.Contains(system))
                                {
                                    _selection.Add(system);
                                }
                            }
                        }
                        _selecting = false;
                        OnSelectionChanged();
                    }
                    else if (_moving)
                    {
                        _moving = false;
                    }
                    else
                    {
                        // The press point, not the release point, is tested, since a release less
                        // than 5 pixels away still counts as a click.
                        SolarSystem hitSystem = HitTest(_mouseDownPoint);

                        // A plain click replaces the selection, Shift-click adds, and Ctrl-click
                        // toggles: a plain click on a selected system clears and re-adds it as the
                        // only selection, while Shift-click on it leaves it selected.
                        if ((key & Keys.Shift) == 0 && ((key & Keys.Control) == 0))
                        {
                            _selection.Clear();
                        }

                        if (hitSystem != null)
                        {
                            if (_selection.Contains(hitSystem))
                            {
                                if ((key & Keys.Control) != 0)
                                {
                                    _selection.Remove(hitSystem);
                                }
                            }
                            else
                            {
                                _selection.Add(hitSystem);
                            }

                            _selectedWarp = null;
                        }
                        else
                        {
                            // Test warp hit tests

                            Warp closestWarp = null;
                            // Every warp point of every system is scanned, so a warp with points
                            // in two systems is measured twice with the same result.
                            double closestDistance = double.MaxValue;

                            foreach (SolarSystem system in _systems)
                            {
                                foreach (StellarObject obj in system.ObjectList)
                                {
                                    WarpPoint warpPoint = obj as WarpPoint;
                                    if (warpPoint != null)
                                    {
                                        Warp warp = warpPoint.Warp;
                                        PointF pt1 = ToViewCoordinates(warp.SolarSystemA);
                                        PointF pt2 = ToViewCoordinates(warp.SolarSystemB);

                                        // Distance from the click to the segment between the
                                        // warp's two systems in view coordinates.
                                        double distance = Calc.Cartesian.Distance.DistanceSquaredSegment(pt1.X, pt1.Y, pt2.X, pt2.Y, e.X, e.Y);
                                        if (distance < closestDistance)
                                        {
                                            closestWarp = warp;
                                            closestDistance = distance;
                                        }
                                    }
                                }
                            }

                            // Only a warp whose value from the call above is at most 25 is taken;
                            // on a miss, a selection cleared above stays cleared and any
                            // previously selected warp remains.
                            if (closestDistance <= 25.0d)
                            {
                                _selectedWarp = closestWarp;
                                _selection.Clear();
                            }
                        }

                        // Raised after every click, whether or not the selection actually changed.
                        OnSelectionChanged();
                    }

                    _isLeftDown = false;
                    Capture = false;
                    // Resets a SizeAll cursor left from hovering; the next move recomputes it.
                    Cursor = Cursors.Arrow;
                }
                else if ((e.Button == MouseButtons.Right) && (_isRightDown))
                {
                    if (_warpOrigin != null)
                    {
                        // The release must land on a system for a warp to be made.
                        SolarSystem destSystem = HitTest(e.Location);
                        if (destSystem != null)
                        {
                            // Check for existing warp
                            foreach (StellarObject obj in _warpOrigin.ObjectList)
                            {
                                WarpPoint warpPoint = obj as WarpPoint;
                                if (warpPoint != null)
                                {
                                    // A warp already joining the origin to the target in either
                                    // direction cancels creation, so no duplicate pair is made.
                                    if ((warpPoint.Warp.SolarSystemA == destSystem) || (warpPoint.Warp.SolarSystemB == destSystem))
                                    {
                                        destSystem = null;
                                        break;
                                    }
                                }
                            }
                        }

                        // Releasing on the origin itself makes no warp.
                        if ((destSystem != null) && (destSystem != _warpOrigin))
                        {
                            // One Warp is shared by both systems' warp points, which is what lets
                            // Delete find and remove both ends by reference.
                            Warp warp = new Warp(_warpOrigin, destSystem);
                            _warpOrigin.AddCompletedWarpPoint(warp, _gameData);
                            destSystem.AddCompletedWarpPoint(warp, _gameData);

                            if (QuadrantChanged != null)
                            {
                                QuadrantChanged(this, EventArgs.Empty);
                            }
                        }
                        // Clearing the origin ends the drag, and the full Invalidate wipes the
                        // feedback line.
                        _warpOrigin = null;
                        Invalidate();
                    }

                    _isRightDown = false;
                    Capture = false;
                    Cursor = Cursors.Arrow;
                }
            }
            else if (_clickMode == QuadrantClickMode.FireEvent)
            {
                if ((e.Button == MouseButtons.Left) && (QuadrantClicked != null))
                {
                    // Reports the click position in quadrant units, truncated toward zero as in
                    // ToQuadrantCoordinates.
                    QuadrantClicked(this, new QuadrantClickEventArgs(ToQuadrantCoordinates(e.Location)));
                }
            }
            else if (_clickMode == QuadrantClickMode.SelectSimple)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Simple mode keeps exactly one selected system; a click that hits nothing
                    // leaves the selection unchanged.
                    SolarSystem hitSystem = HitTest(e.Location);
                    if (hitSystem != null)
                    {
                        _selection.Clear();
                        _selection.Add(hitSystem);
                        OnSelectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Normalises two corners into a positive-size rectangle for a drag in any direction;
        /// (40,10) and (20,30) give x=20, y=10, 20 wide, 20 high.
        /// </summary>
        private Rectangle MakeRect(Point p1, Point p2)
        {
            int x = Math.Min(p1.X, p2.X);
            int y = Math.Min(p1.Y, p2.Y);
            int width = Math.Abs(p1.X - p2.X);
            int height = Math.Abs(p1.Y - p2.Y);
            return new Rectangle(x, y, width, height);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            DoMouseMove(e.Location);
        }

        /// <summary>
        /// Shared by real mouse moves and by key events replaying the current pointer position; it
        /// does nothing in FireEvent and SelectSimple modes.
        /// </summary>
        private void DoMouseMove(Point mousePos)
        {
            if (_systems == null)
            {
                return;
            }

            if ((_clickMode != QuadrantClickMode.FireEvent) && (_clickMode != QuadrantClickMode.SelectSimple))
            {
                Keys key = Control.ModifierKeys;

                // With no drag running, either decide whether a left press has become a rectangle
                // selection or, when no button is held, update the hover cursor.
                if ((!_selecting) && (!_moving) && (_warpOrigin == null))
                {
                    if (_isLeftDown)
                    {
                        // Handle selection
                        if ((Math.Abs(mousePos.X - _mouseDownPoint.X) >= 5) ||
                            (Math.Abs(mousePos.Y - _mouseDownPoint.Y) >= 5))
                        {
                            SolarSystem hitSystem = HitTest(_mouseDownPoint);
                            // A drag that begins on a selected system does not start a rectangle;
                            // it only moves systems if OnMouseDown already set _moving.
                            if ((hitSystem == null) || (!_selection.Contains(hitSystem)))
                            {
                                _selecting = true;
                                _selectionRect = MakeRect(_mouseDownPoint, mousePos);
                                Invalidate(_selectionRect);
                            }
                        }
                    }
                    else
                    {
                        SolarSystem hitSystem = HitTest(mousePos);

                        // The move cursor is offered only without modifiers, because Shift and
                        // Ctrl clicks change the selection instead of moving it.
                        if ((hitSystem != null) && (_selection.Contains(hitSystem)) && ((key & Keys.Shift) == 0) && ((key & Keys.Control) == 0))
                        {
                            Cursor = Cursors.SizeAll;
                        }
                        else
                        {
                            Cursor = Cursors.Arrow;
                        }
                    }
                }
                else
                {
                    if (_warpOrigin != null)
                    {
                        // Invalidating the old and then the new bounds of the line, each grown by
                        // 2 pixels, repaints only what the line covered and now covers.
                        Rectangle origRect = MakeRect(_warpOriginPt, _warpDestPt);
                        origRect.Inflate(2, 2);
                        Invalidate(origRect);

                        _warpDestPt = mousePos;

                        origRect = MakeRect(_warpOriginPt, _warpDestPt);
                        origRect.Inflate(2, 2);
                        Invalidate(origRect);
                    }
                    else if (_moving)
                    {
                        Point diff = new Point(mousePos.X - _moveOrigin.X, mousePos.Y - _moveOrigin.Y);

                        // Moves happen in whole quadrant units, truncated toward zero; at scale
                        // 10, a 25-pixel drag right gives dx=2, and a 9-pixel drag gives 0, so
                        // nothing moves yet.
                        int dx = (int)(diff.X / ViewScale);
                        int dy = (int)(diff.Y / ViewScale);

                        if ((dx != 0) || (dy != 0))
                        {
                            foreach (SolarSystem system in _selection)
                            {
                                system.X += dx;
                                system.Y += dy;
                            }
                            Invalidate();

                            if (QuadrantChanged != null)
                            {
                                QuadrantChanged(this, EventArgs.Empty);
                            }
                        }

                        // The origin advances only on an axis that moved, so sub-unit motion
                        // accumulates; after the 25-pixel step, the 5 leftover pixels are dropped
                        // because the origin jumps to the pointer.
                        if (dx != 0)
                        {
                            _moveOrigin.X = mousePos.X;
                        }
                        if (dy != 0)
                        {
                            _moveOrigin.Y = mousePos.Y;
                        }
                    }
                    else if (_selecting)
                    {
                        // The old rectangle is invalidated before it is replaced so that its
                        // dashed outline gets erased.
                        Invalidate(_selectionRect);
                        _selectionRect = MakeRect(_mouseDownPoint, mousePos);
                        Invalidate(_selectionRect);
                    }
                }
            }
        }

        /// <summary>
        /// At most one warp is selected; the click paths clear it when systems are selected and
        /// clear the system selection when a warp is picked.
        /// </summary>
        private Warp _selectedWarp;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Deleting selected systems takes priority; the selected warp is deleted only when no
            // systems are selected.
            if ((_selection.Count > 0) && (e.KeyValue == (int)Keys.Delete))
            {
                foreach (SolarSystem system in _selection)
                {
                    _systems.Remove(system);
                }

                // Warp points are first gathered into a separate list because removing them from
                // ObjectList during its own enumeration would change the collection being
                // iterated.
                foreach (SolarSystem system in _systems)
                {
                    List<StellarObject> removal = new List<StellarObject>();
                    foreach (StellarObject obj in system.ObjectList)
                    {
                        WarpPoint warpPoint = obj as WarpPoint;
                        if (warpPoint != null)
                        {
                            if ((_selection.Contains(warpPoint.Warp.SolarSystemA)) || (_selection.Contains(warpPoint.Warp.SolarSystemB)))
                            {
                                removal.Add(warpPoint);
                            }
                        }
                    }

                    foreach (StellarObject obj in removal)
                    {
                        system.ObjectList.Remove(obj);
                    }

                    // QuadrantChanged can fire once per surviving system that lost a warp point,
                    // besides the once for the delete below.
                    if ((removal.Count > 0) && (QuadrantChanged != null))
                    {
                        QuadrantChanged(this, EventArgs.Empty);
                    }
                }

                if (QuadrantChanged != null)
                {
                    QuadrantChanged(this, EventArgs.Empty);
                }

                // Cleared only after the loop above, because that loop uses _selection to find
                // warps that touch the deleted systems.
                _selection.Clear();

                OnSelectionChanged();
            }
            else if ((_selectedWarp != null) && (e.KeyValue == (int)Keys.Delete))
            {
                // Removes this warp's point from each end system; breaking right after Remove
                // stops the enumeration of the list that was just modified.
                foreach (StellarObject obj in _selectedWarp.SolarSystemA.ObjectList)
                {
                    WarpPoint warpPoint = obj as WarpPoint;
                    if ((warpPoint != null) && (warpPoint.Warp == _selectedWarp))
                    {
                        _selectedWarp.SolarSystemA.ObjectList.Remove(warpPoint);
                        break;
                    }
                }
                foreach (StellarObject obj in _selectedWarp.SolarSystemB.ObjectList)
                {
                    WarpPoint warpPoint = obj as WarpPoint;
                    if ((warpPoint != null) && (warpPoint.Warp == _selectedWarp))
                    {
                        _selectedWarp.SolarSystemB.ObjectList.Remove(warpPoint);
                        break;
                    }
                }

                if (QuadrantChanged != null)
                {
                    QuadrantChanged(this, EventArgs.Empty);
                }

                _selectedWarp = null;

                OnSelectionChanged();
            }

            // Replays the current pointer position so the hover cursor reflects the changed
            // modifier keys and any deleted systems, but only when the pointer is inside the
            // control.
            Point p = Control.MousePosition;
            p = this.PointToClient(p);
            if ((p.X >= 0) && (p.Y >= 0) && (p.X < Width) && (p.Y < Height))
            {
                DoMouseMove(p);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Releasing Shift or Ctrl can bring back the move cursor over a selected system, so
            // the hover state is recomputed here too.
            Point p = Control.MousePosition;
            p = this.PointToClient(p);
            if ((p.X >= 0) && (p.Y >= 0) && (p.X < Width) && (p.Y < Height))
            {
                DoMouseMove(p);
            }
        }

        /// <summary>
        /// Created lazily once, so callers always receive the same wrapper instance.
        /// </summary>
        public SelectionList Selection
        {
            get
            {
                if (_selectionObj == null)
                {
                    _selectionObj = new SelectionList(this);
                }
                return _selectionObj;
            }
        }

        /// <summary>
        /// Gives callers a live view of the control's selection, with no copy, so every change goes
        /// through OnSelectionChanged for a repaint and the event.
        /// </summary>
        public class SelectionList : IEnumerable<SolarSystem>
        {
            private QuadrantControl _parent;

            public SelectionList(QuadrantControl parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Raises SelectionChanged even when the selection was already empty.
            /// </summary>
            public void Clear()
            {
                _parent._selection.Clear();
                _parent.OnSelectionChanged();
            }

            #region IEnumerable<SolarSystem> Members

            /// <summary>
            /// Enumerates the live list, so changing the selection during enumeration alters the
            /// list being enumerated.
            /// </summary>
            public IEnumerator<SolarSystem> GetEnumerator()
            {
                return _parent._selection.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _parent._selection.GetEnumerator();
            }

            #endregion

            public int Count
            {
                get { return _parent._selection.Count; }
            }

            public SolarSystem this[int index]
            {
                get { return _parent._selection[index]; }
            }

            /// <summary>
            /// A system already selected is ignored without an event, which keeps the no-duplicates
            /// rule.
            /// </summary>
            public void Add(SolarSystem system)
            {
                if (!_parent._selection.Contains(system))
                {
                    _parent._selection.Add(system);
                    _parent.OnSelectionChanged();
                }
            }

            public void Remove(SolarSystem system)
            {
                // List.Remove returns false when the system was not selected, so no event is
                // raised in that case.
                if (_parent._selection.Remove(system))
                {
                    _parent.OnSelectionChanged();
                }
            }
        }
    }
}
