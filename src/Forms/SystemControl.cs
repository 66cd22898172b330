/*
 * Draws a solar system as a hex grid with its stellar objects, and lets the user scroll, pick,
 * drag and delete those objects or report clicked hexes. SetBinding renders the grid into a bitmap
 * sized from the game settings and starts a background thread that loads planet images. Painting
 * shows a loading message until that thread posts back to the UI thread. ToClientCoords and
 * ToHexCoords are inverse mappings between hex cells and client pixels, and both depend on the
 * bitmap size, the scroll position and the centering offset used when the view is larger than the
 * bitmap. The mouse handlers share flags for scrolling, left button down and moving, which
 * mouse-up resets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Genesis.SE5;
using SourceGrid2;
using System.Threading;
using System.Collections.Generic;
using Genesis.Forms.TileControls;

namespace Genesis.Forms
{
	internal class SystemControl : CustomScrollControl
	{
        /// <summary>
        /// Pixels per unit of hex geometry on screen; HexMath spaces columns 1.5 units and rows 2
        /// units apart, so neighbouring columns are 30 px apart and rows 40 px apart here.
        /// </summary>
        private const Single ViewHexSize = 20f;

        /// <summary>
        /// Rendered grid, one hex outline per cell inside the system radius; its size also sets the
        /// scroll area and the origin of both coordinate mappings, so it must exist before either
        /// mapping is called.
        /// </summary>
        private Bitmap _hexBackground;
        private SE5ImageList _planetImages = null;
        private GameData _gameData;
        private SolarSystem _system;

        /// <summary>
        /// True from starting the image loader until OnFinishedLoading runs on the UI thread;
        /// OnPaint draws only a message in the meantime.
        /// </summary>
        private bool _isLoading;

        private StellarObject _selectedObj;

        private SystemClickMode _clickMode;

        /// <summary>
        /// Last mouse position seen during a middle-button scroll drag; each move scrolls by the
        /// offset from it and then replaces it, so scrolling is incremental.
        /// </summary>
        private Point _scrollOrigin;
        private bool _isScrolling = false;

        /// <summary>
        /// Where the left button went down in Select mode, used for the 5-pixel drag threshold and
        /// to find the hex the drag started on.
        /// </summary>
        private Point _mouseDownPoint;
        /// <summary>
        /// True while the selected object follows the mouse; set in DoMouseMove, and cleared on
        /// left release or when the object is deleted.
        /// </summary>
        private bool _isMoving;
        private bool _isLeftDown = false;

        public SystemControl()
        {
            // User painting, painting only in WM_PAINT and double buffering together keep the
            // redraws on every scroll and drag from flickering.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Black;
        }

        /// <summary>
        /// Stays null until the background loader creates it after the first SetBinding.
        /// </summary>
        internal SE5ImageList PlanetImages
        {
            get { return _planetImages; }
        }

        public SystemClickMode ClickMode
        {
            get { return _clickMode; }
            set
            {
                _clickMode = value;
                // FireEvent mode shows a cross cursor and only reports hex clicks; any other mode
                // shows an arrow, and Select mode enables picking and dragging.
                if (_clickMode == SystemClickMode.FireEvent)
                    this.Cursor = Cursors.Cross;
                else
                    this.Cursor = Cursors.Arrow;
            }
        }

        // Converts hex coordinates in cells to view client coordinates
        private PointF ToClientCoords(Point hexCoords, bool adjustCenter)
        {
            // Calculate
            PointF clientCoords;

            Double x, y;
            // Unit centre: x = 1.5 × column, y = 2 × row, plus 1 on odd columns; for example, hex
            // (1, 0) gives (1.5, 1).
            HexMath.GetUnitHexCenter(hexCoords.X, hexCoords.Y, out x, out y);

            // Scales by ViewHexSize, flips y so larger hex rows sit higher on screen, and shifts
            // by half the bitmap so hex (0, 0) lands at its centre; with a 360 × 480 bitmap, hex
            // (1, 0) gives (30 + 180, −20 + 240) = (210, 220).
            clientCoords = new PointF((Single)x * ViewHexSize + _hexBackground.Width / 2, (Single)y * -ViewHexSize + _hexBackground.Height / 2);
            // The scroll position is zero or negative, so adding it moves the content left and up
            // as the view scrolls.
            Point scrollPos = this.CustomScrollPosition;
            clientCoords.X += scrollPos.X;
            clientCoords.Y += scrollPos.Y;

            // Adds half the spare space on any axis where the display is larger than the scroll
            // area, matching the offset OnPaint uses for the background bitmap; the grid drawing
            // in SetBinding passes false because it draws into the bitmap itself.
            if (adjustCenter)
            {
                Size areaR = this.CustomScrollArea;
                Rectangle dispR = this.DisplayRectangle;
                if (areaR.Width < dispR.Width)
                    clientCoords.X += (dispR.Width - areaR.Width) / 2;
                if (areaR.Height < dispR.Height)
                    clientCoords.Y += (dispR.Height - areaR.Height) / 2;                                
            }

            return clientCoords;
        }

        // Converts client coordinates to cell coordinates
        private Point ToHexCoords(Point clientCoords, bool adjustCenter)
        {
            // Undoes ToClientCoords step by step: removes the bitmap centre, the centering offset
            // and the scroll position, then divides by ViewHexSize with y negated to reach unit
            // hex space; client (210, 220) with no scroll or centering maps back to unit (1.5, 1),
            // which is hex (1, 0).
            Double x = clientCoords.X, y = clientCoords.Y;

            // Adjust for center
            x -= _hexBackground.Width / 2;
            y -= _hexBackground.Height / 2;

            if (adjustCenter)
            {
                Size areaR = this.CustomScrollArea;
                Rectangle dispR = this.DisplayRectangle;
                if (areaR.Width < dispR.Width)
                    x -= (dispR.Width - areaR.Width) / 2;
                if (areaR.Height < dispR.Height)
                    y -= (dispR.Height - areaR.Height) / 2;                
            }
            
            // Adjust for scroll position
            Point scrollPos = this.CustomScrollPosition;
            x -= scrollPos.X;
            y -= scrollPos.Y;

            x /= ViewHexSize;
            y /= -ViewHexSize;

            return HexMath.GetHexCoordinates(x, y);
        }

        /// <summary>
        /// Tests whether a hex centre lies within the game's system radius, scaled by the game's
        /// own hex size setting rather than ViewHexSize, so the drawn area follows the game
        /// settings whatever the screen scale; requires _gameData to be set.
        /// </summary>
        private Boolean IsValidHex(Int32 hexx, Int32 hexy)
        {
            Double centerX, centerY;
            HexMath.GetUnitHexCenter(hexx, hexy, out centerX, out centerY);
            centerX *= _gameData.Settings.HexSize;
            centerY *= _gameData.Settings.HexSize;

            Double radius = _gameData.Settings.SystemPointRadius;

            return (centerX * centerX + centerY * centerY) <= (radius * radius);
        }

        /// <summary>
        /// Loads on a new thread so SetBinding returns at once; _isLoading is set before the thread
        /// starts, so any paint before it finishes shows the loading message.
        /// </summary>
        private void LoadPlanetImages()
        {
            _isLoading = true;
            Thread t = new Thread(new ThreadStart(LoadPlanetImagesThread));
            t.Start();
        }

        private void LoadPlanetImagesThread()
        {
            // Holds the game data's lock while reading its resources and mod folder; SetBinding
            // takes the same lock when it replaces the game data.
            lock (_gameData)
            {
                // The resource path checks the mod folder first and falls back to the base install
                // folder.
                _planetImages = new SE5ImageList(_gameData.Resources, _gameData.Resources.GetResourcePath(_gameData.ModFolder, SE5PlanetImages.ResourceName), SE5PlanetImages.ImageSize, SE5PlanetImages.ImagesPerRow, Color.Black);
                _planetImages.GetImageList();
                // BeginInvoke queues the completion handler so the flag change and repaint run on
                // the thread that owns the control.
                this.BeginInvoke(new EventHandler(OnFinishedLoading), new object[] { this, EventArgs.Empty });
            }
        }

        private void OnFinishedLoading(Object sender, EventArgs e)
        {
            _isLoading = false;
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds the grid and reloads images only when given different, non-null game data;
        /// otherwise the current grid is kept and only the system is swapped.
        /// </summary>
        public void SetBinding(SolarSystem system, GameData gameData)
        {
            if (gameData != _gameData && gameData != null)
            {
                // Locks the previous game data, or the new one on the first binding, so the swap
                // waits for a loader thread that still holds the previous data's lock.
                Object sync = _gameData;
                if (_gameData == null)
                    sync = gameData;
                lock (sync)
                {
                    _gameData = gameData;
                    // The loader thread locks _gameData, which is now the new data; on the first
                    // binding that is the lock held here, so its work starts only after this block
                    // exits.
                    LoadPlanetImages();

                    // Width: columns are 1.5 units apart, so (SystemHexWidth + 2) × 30 px; height:
                    // rows are 2 units apart, so (SystemHexHeight + 2) × 40 px; with both settings
                    // at 10 the bitmap is 360 × 480.
                    Int32 bitmapWidth = (Int32)((gameData.Settings.SystemHexWidth + 2) * ViewHexSize * 3 / 2);
                    Int32 bitmapHeight = (Int32)((gameData.Settings.SystemHexHeight + 2) * ViewHexSize * 2);
                    if (_hexBackground != null)
                    {
                        _hexBackground.Dispose();
                        _hexBackground = null;
                    }
                    // Created before the loop because ToClientCoords reads its size to place each
                    // hex.
                    _hexBackground = new Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

                    using (Graphics g = Graphics.FromImage(_hexBackground))
                    {
                        Pen gridPen = new Pen(Color.FromArgb(92, 92, 92));

                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.Clear(Color.Black);
                        // Integer halves give a symmetric range; a width of 10 loops from −5 to 5
                        // (11 columns), and IsValidHex trims cells outside the radius.
                        for (Int32 ix = -_gameData.Settings.SystemHexWidth / 2; ix <= _gameData.Settings.SystemHexWidth / 2; ix++)
                        {
                            for (Int32 iy = -_gameData.Settings.SystemHexHeight / 2; iy <= _gameData.Settings.SystemHexHeight / 2; iy++)
                            {
                                if (IsValidHex(ix, iy))
                                {
                                    // Drawn without centering or scrolling; those offsets are
                                    // applied when the bitmap itself is painted, so the scroll
                                    // position that ToClientCoords adds is taken off here.
                                    PointF scrPos = ToClientCoords(new Point(ix, iy), false);
                                    scrPos.X -= this.CustomScrollPosition.X;
                                    scrPos.Y -= this.CustomScrollPosition.Y;

                                    // Six edges with vertices at (±20, 0) and (±10, ±20) around
                                    // the centre; the same shape marks the selection in OnPaint.
                                    g.DrawLine(gridPen, scrPos.X + ViewHexSize, scrPos.Y, scrPos.X + ViewHexSize / 2, scrPos.Y - ViewHexSize);
                                    g.DrawLine(gridPen, scrPos.X + ViewHexSize / 2, scrPos.Y - ViewHexSize, scrPos.X - ViewHexSize / 2, scrPos.Y - ViewHexSize);
                                    g.DrawLine(gridPen, scrPos.X - ViewHexSize / 2, scrPos.Y - ViewHexSize, scrPos.X - ViewHexSize, scrPos.Y);
                                    g.DrawLine(gridPen, scrPos.X - ViewHexSize, scrPos.Y, scrPos.X - ViewHexSize / 2, scrPos.Y + ViewHexSize);
                                    g.DrawLine(gridPen, scrPos.X - ViewHexSize / 2, scrPos.Y + ViewHexSize, scrPos.X + ViewHexSize / 2, scrPos.Y + ViewHexSize);
                                    g.DrawLine(gridPen, scrPos.X + ViewHexSize / 2, scrPos.Y + ViewHexSize, scrPos.X + ViewHexSize, scrPos.Y);
                                }
                            }
                        }

                        gridPen.Dispose();
                    }
                }

                // Matches the scroll range to the bitmap, so the clamping in DoMouseMove and the
                // centering offsets agree with what is drawn.
                this.CustomScrollArea = new Size(_hexBackground.Width, _hexBackground.Height);
            }

            _system = system;
            // Clears any selection from the previous system, raising SelectedObjectChanged if an
            // object was selected.
            this.SelectedObject = null;

            this.Invalidate();
        }

        /// <summary>
        /// Repaints the whole control, because the grid, the objects and the selection all move
        /// with the scroll position.
        /// </summary>
        protected override void InvalidateScrollableArea()
        {
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The grid bitmap is released only on an explicit dispose, after the base class.
            if (disposing)
            {
                if (_hexBackground != null)
                    _hexBackground.Dispose();
                _hexBackground = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_system != null)
            {
                // Until the loader thread reports back, only this message is drawn, with no grid
                // or objects.
                if (_isLoading)
                {
                    e.Graphics.DrawString("Loading stellar object images...", this.Font, SystemBrushes.Window, new PointF(0, 0));
                    return;

                }

                Point scrollPos = this.CustomScrollPosition;
                // Same centering offset that ToClientCoords applies with adjustCenter, so objects
                // line up with the bitmap's hexes.
                Point scrollOrigin = scrollPos;

                Size areaR = this.CustomScrollArea;
                Rectangle dispR = this.DisplayRectangle;
                if (areaR.Width < dispR.Width)
                    scrollOrigin.X += (dispR.Width - areaR.Width) / 2;
                if (areaR.Height < dispR.Height)
                    scrollOrigin.Y += (dispR.Height - areaR.Height) / 2;

                e.Graphics.DrawImage(_hexBackground, scrollOrigin);

                // Paint the stellar objects
                if (_system != null)
                {
                    ImageList planetImages = _planetImages.GetImageList();
                    foreach (StellarObject obj in _system.ObjectList)
                    {
                        PointF pos = ToClientCoords(new Point(obj.X, obj.Y), true);
                        // Subtracting half the image size centres each picture on its hex.
                        pos.X -= planetImages.ImageSize.Width / 2;
                        pos.Y -= planetImages.ImageSize.Height / 2;
                        // A PictureIndex of 0 draws nothing; other values are one-based, so index
                        // 3 draws the image list's entry 2.
                        if (obj.StellarObjectType.PictureIndex > 0)
                            planetImages.Draw(e.Graphics, (Int32)pos.X, (Int32)pos.Y, obj.StellarObjectType.PictureIndex - 1);
                    }

                    // At the end, paint the selection rectangle
                    if (_selectedObj != null)
                    {
                        Pen selectPen = new Pen(Color.White, 2.0f);
                        PointF selPoint = ToClientCoords(new Point(_selectedObj.X, _selectedObj.Y), true);
                        e.Graphics.DrawLine(selectPen, selPoint.X + ViewHexSize, selPoint.Y, selPoint.X + ViewHexSize / 2, selPoint.Y - ViewHexSize);
                        e.Graphics.DrawLine(selectPen, selPoint.X + ViewHexSize / 2, selPoint.Y - ViewHexSize, selPoint.X - ViewHexSize / 2, selPoint.Y - ViewHexSize);
                        e.Graphics.DrawLine(selectPen, selPoint.X - ViewHexSize / 2, selPoint.Y - ViewHexSize, selPoint.X - ViewHexSize, selPoint.Y);
                        e.Graphics.DrawLine(selectPen, selPoint.X - ViewHexSize, selPoint.Y, selPoint.X - ViewHexSize / 2, selPoint.Y + ViewHexSize);
                        e.Graphics.DrawLine(selectPen, selPoint.X - ViewHexSize / 2, selPoint.Y + ViewHexSize, selPoint.X + ViewHexSize / 2, selPoint.Y + ViewHexSize);
                        e.Graphics.DrawLine(selectPen, selPoint.X + ViewHexSize / 2, selPoint.Y + ViewHexSize, selPoint.X + ViewHexSize, selPoint.Y);
                        selectPen.Dispose();
                    }
                }                

            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes keyboard focus so that Delete and other keys reach OnKeyDown after a click.
            this.Focus();

            // The middle button scrolls in every click mode; capture keeps move and up messages
            // coming if the cursor leaves the control.
            if (e.Button == MouseButtons.Middle)
            {
                _isScrolling = true;
                _scrollOrigin = e.Location;
                this.Capture = true;
            }
            else if (this.ClickMode == SystemClickMode.Select && e.Button == MouseButtons.Left)
            {
                // Only Select mode records a left press; FireEvent mode acts on the release alone.
                _isLeftDown = true;                
                this.Capture = true;
                _mouseDownPoint = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The key handlers call the same routine with the current cursor position, so the
            // cursor shape updates without a mouse move.
            DoMouseMove(e.Location);                        
        }

        private void DoMouseMove(Point mousePos)
        {
            // See if we are scrolling
            if (_isScrolling)
            {
                // Offsets are taken from the last position, not the press point, because
                // _scrollOrigin is replaced after every move.
                Int32 offsetX = mousePos.X - _scrollOrigin.X;
                Int32 offsetY = mousePos.Y - _scrollOrigin.Y;
                Point scrollPos = this.CustomScrollPosition;

                // Scroll positions are zero or negative; they are clamped between -(bitmap size -
                // view size) and 0, and stay 0 where the bitmap is smaller than the view.
                Int32 maxX = Math.Max(_hexBackground.Width - this.DisplayRectangle.Width, 0);
                Int32 maxY = Math.Max(_hexBackground.Height - this.DisplayRectangle.Height, 0);

                // With a 360-wide bitmap in a 300-wide view, maxX is 60; a 10-pixel move right
                // from −30 gives −20, and values beyond 0 or −60 are clamped.
                this.CustomScrollPosition = new Point(Math.Max(Math.Min(scrollPos.X + offsetX, 0), -maxX), Math.Max(Math.Min(scrollPos.Y + offsetY, 0), -maxY));
                _scrollOrigin = mousePos;
            }
            else if (this.ClickMode == SystemClickMode.FireEvent)
            {
                // No dragging or anything else to do
            }
            else
            {
                // Not yet dragging: a left press may become a drag; otherwise the cursor shows
                // whether the mouse hovers over the selected object.
                if (!_isMoving)
                {
                    if (_isLeftDown)
                    {
                        // See if there's a mouse drag
                        if (Math.Abs(mousePos.X - _mouseDownPoint.X) >= 5 || Math.Abs(mousePos.Y - _mouseDownPoint.Y) >= 5)
                        {
                            // A drag starts only if the press began on the selected object's hex
                            // and the mouse has moved at least 5 pixels on either axis; a press on
                            // any other hex starts nothing, and the test repeats on each move
                            // while the button stays down.
                            Point hexDownCoords = this.ToHexCoords(_mouseDownPoint, true);
                            if (_selectedObj != null && hexDownCoords.X == _selectedObj.X && hexDownCoords.Y == _selectedObj.Y)
                            {
                                _isMoving = true;
                                return;
                            }
                        }
                    }
                    else // Not Left Mouse Down
                    {
                        Point hexCoords = this.ToHexCoords(mousePos, true);
                        if (_selectedObj != null && hexCoords.X == _selectedObj.X && hexCoords.Y == _selectedObj.Y)
                            this.Cursor = Cursors.SizeAll;
                        else
                            this.Cursor = Cursors.Arrow;
                    }
                }
                else // We are moving
                {
                    // While moving, the object jumps hex by hex; the event and repaint happen only
                    // when the hex under the mouse differs from the object's current hex.
                    Point hexCoords = this.ToHexCoords(mousePos, true);
                    if (hexCoords.X != _selectedObj.X || hexCoords.Y != _selectedObj.Y)
                    {
                        // Writes the new hex directly into the selected object.
                        _selectedObj.X = hexCoords.X;
                        _selectedObj.Y = hexCoords.Y;
                        if (SelectedObjectMoved != null)
                            SelectedObjectMoved(this, EventArgs.Empty);
                        this.Invalidate();
                    }
                }
            }


        }

        /// <summary>
        /// Raised whenever SelectedObject changes value, including when it is cleared.
        /// </summary>
        public event EventHandler SelectedObjectChanged;
        /// <summary>
        /// Raised after each hex step of a drag, with the object's coordinates already updated.
        /// </summary>
        public event EventHandler SelectedObjectMoved;

        /// <summary>
        /// Raised in FireEvent mode on each left release, carrying the hex under the cursor.
        /// </summary>
        public event SystemClickEventHandler HexClicked;

        public StellarObject SelectedObject
        {
            get { return _selectedObj; }
            set
            {
                // Assigning the current object again raises no event and causes no repaint.
                if (value != _selectedObj)
                {
                    _selectedObj = value;
                    
                    if (SelectedObjectChanged != null)
                        SelectedObjectChanged(this, EventArgs.Empty);

                    this.Invalidate();                    
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // A middle release ends scrolling in any mode; other buttons fall through to the mode
            // handling.
            if (_isScrolling && e.Button == MouseButtons.Middle)
            {
                _isScrolling = false;
                this.Capture = false;                
            }
            else
            {
                if (this.ClickMode == SystemClickMode.Select)
                {
                    // Acts only when the press was recorded by OnMouseDown, so a left release
                    // without a matching press is ignored.
                    if (e.Button == MouseButtons.Left && _isLeftDown)
                    {
                        this.Capture = false;
                        _isLeftDown = false;

                        if (!_isMoving)
                        {
                            // Collects every object on the released hex, because several objects
                            // may share one hex.
                            Point hexCoords = this.ToHexCoords(e.Location, true);

                            List<StellarObject> objList = new List<StellarObject>();
                            if (_system != null)
                            {
                                foreach (StellarObject worldObj in _system.ObjectList)
                                {
                                    if (worldObj.X == hexCoords.X && worldObj.Y == hexCoords.Y)
                                        objList.Add(worldObj);
                                }
                            }

                            // No objects clears the selection, one is selected directly, and
                            // several open a modal picker; cancelling the picker leaves the
                            // selection unchanged.
                            if (objList.Count == 0)
                                SelectedObject = null;
                            else if (objList.Count == 1)
                            {
                                SelectedObject = objList[0];
                            }
                            else
                            {
                                SelectObjectForm selectionForm = new SelectObjectForm(_system, objList);
                                if (selectionForm.ShowDialog(FindForm()) == DialogResult.OK)
                                {
                                    this.SelectedObject = selectionForm.SelectedObject;
                                }
                                selectionForm.Dispose();
                            }
                        }
                        else
                        {
                            // A drag ends with the object wherever DoMouseMove last placed it, and
                            // the selection stays.
                            _isMoving = false;
                        }
                    }
                }
                else if (this.ClickMode == SystemClickMode.FireEvent)
                {
                    // Reports the hex on each left release, with no selection or dragging.
                    if (e.Button == MouseButtons.Left && HexClicked != null)
                        HexClicked(this, new SystemClickEventArgs(this.ToHexCoords(e.Location, true)));
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Delete removes the selected object from the system and clears the selection.
            if (_selectedObj != null && e.KeyValue == (int)Keys.Delete)
            {
                _system.ObjectList.Remove(_selectedObj);
                SelectedObject = null;
                // A drag in progress ends with the object it moved.
                _isMoving = false;
            }

            // Check for mouse movement here
            Point mousePos = Control.MousePosition;
            mousePos = this.PointToClient(mousePos);
            // Runs only while the cursor is over the control, so the cursor shape reflects the new
            // state, for example dropping the size cursor once the selected object is deleted.
            if (mousePos.X >= 0 && mousePos.Y >= 0 && mousePos.X < this.Width && mousePos.Y < this.Height)
                DoMouseMove(mousePos);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            Point mousePos = Control.MousePosition;
            mousePos = this.PointToClient(mousePos);
            // Refreshes the cursor shape after a key is released, with the same bounds check as
            // OnKeyDown.
            if (mousePos.X >= 0 && mousePos.Y >= 0 && mousePos.X < this.Width && mousePos.Y < this.Height)
                DoMouseMove(mousePos);
        }
	}
}
