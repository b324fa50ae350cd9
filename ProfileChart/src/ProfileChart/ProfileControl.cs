/*
 * Plots several channels of decimal samples as colored curves over a striped grid, with a legend
 * strip above the plot, point tooltips, horizontal scrolling and image export. Setting
 * ChannelNumber rebuilds the per-channel sample and hit-rectangle lists, so it comes before
 * AddValue, MaxList and ChannelTitle. Each paint runs Init to lay out the plot from the client
 * size, then Draw calls DrawBack, DrawGrid and DrawValue in that order. DrawValue refills
 * rectList, which OnMouseMove hit-tests to build tooltips. indexValue is the first sample shown in
 * every channel; the Move and Return methods shift it and set StartTime to intervalT * indexValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ProfileChart
{
    public partial class ProfileControl : UserControl
    {
        /// <summary>
        /// Diameter in pixels of each sample dot, also used as the size of its tooltip hit
        /// rectangle.
        /// </summary>
        private const float pointR = 4;
        /// <summary>
        /// Length of the colored line segment drawn before each legend title.
        /// </summary>
        private const float lineL = 15;
        /// <summary>
        /// Number of X and Y grid divisions; zero draws no stripes or ticks in that direction and
        /// leaves the matching interval unchanged in Init.
        /// </summary>
        private uint xGrid = 0;
        private uint yGrid = 0;
        private Color gridColor1 = Color.FromArgb(227, 229, 231);
        private Color gridColor2 = Color.FromArgb(232, 235, 238);
        /// <summary>
        /// Bottom-left corner of the plot area, recomputed by Init on every paint.
        /// </summary>
        private PointF originPoint = new PointF();
        /// <summary>
        /// Pixel width of one X division and pixel height of one Y division.
        /// </summary>
        private float intervalW = 0;
        private float intervalH = 0;
        /// <summary>
        /// X tick k (counting from 0 at the origin) is labelled startT + k * intervalT.
        /// </summary>
        private uint startT = 0;
        private uint intervalT = 1;
        /// <summary>
        /// Used only for the Y-axis labels; curves are scaled per channel by maxList instead.
        /// </summary>
        private float maxValue = 0;
        /// <summary>
        /// Index of the first visible sample, shared by all channels.
        /// </summary>
        private int indexValue = 0;
        private List<decimal>[] valueList = new List<decimal>[0];
        /// <summary>
        /// Dot rectangles from the last paint, per channel, in the same order as the visible
        /// samples starting at indexValue.
        /// </summary>
        private List<RectangleF>[] rectList = new List<RectangleF>[0];
        private RectangleF fillRect = new RectangleF();
        private PointF prePoint = new PointF();
        private List<Color> colorList = new List<Color>();
        /// <summary>
        /// Full-scale value per channel: a sample equal to its entry is drawn at the top of the
        /// plot.
        /// </summary>
        private List<decimal> maxList = new List<decimal>();
        private List<string> titleList = new List<string>();
        private bool showValue = true;
        /// <summary>
        /// When false, DrawValue draws only the channel at channelIndex.
        /// </summary>
        private bool showMult = true;
        private uint channelNumber = 0;
        private uint channelIndex = 0;

        public ProfileControl()
        {
            InitializeComponent();
            // User painting with double buffering keeps repaints from flickering, and ResizeRedraw
            // repaints on resize so Init lays out again for the new size.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw
                , true);
            // channelNumber is still 0 here, so InitList leaves the empty arrays in place.
            InitList();
        }

        [Bindable(true), Category("Meter Profile"), Description("X grid number.")]
        public uint XGridNumber
        {
            get { return xGrid; }
            set
            {
                xGrid = value;
                Invalidate();
            }
        }

        [Bindable(true), Category("Meter Profile"), Description("Y grid number.")]
        public uint YGridNumber
        {
            get { return yGrid; }
            set
            {
                yGrid = value;
                Invalidate();
            }
        }

        [Bindable(true), Category("Meter Profile"), Description("Grid color 1.")]
        public Color GridColor1
        {
            get { return gridColor1; }
            set
            {
                gridColor1 = value;
                Invalidate();
            }
        }

        [Bindable(true), Category("Meter Profile"), Description("Grid color 2.")]
        public Color GridColor2
        {
            get { return gridColor2; }
            set
            {
                gridColor2 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only OnMouseMove reads this; it switches tooltips on or off and does not change what is
        /// drawn.
        /// </summary>
        [Bindable(true), Category("Meter Profile"), Description("Show Value.")]
        public bool ShowValue
        {
            get { return showValue; }
            set
            {
                showValue = value;
                Invalidate();
            }
        }

        [Bindable(true), Category("Meter Profile"), Description("Show Mult.")]
        public bool ShowMult
        {
            get { return showMult; }
            set
            {
                showMult = value;
                Invalidate();
            }
        }

        /// <summary>
        /// InitList pads this list with red only when ChannelNumber is set; a list assigned
        /// afterwards is used as given, indexed by channel.
        /// </summary>
        [Bindable(true), Category("Meter Profile"), Description("Color List.")]
        public List<Color> ColorList
        { 
            get { return colorList; }
            set
            {
                colorList = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Takes effect only while ShowMult is false.
        /// </summary>
        [Bindable(true), Category("Meter Profile"), Description("Channel Index.")]
        public uint ChannelIndex
        {
            get { return channelIndex; }
            set
            {
                channelIndex = value;
                Invalidate();
            }
        }

        public uint StartTime
        {
            get { return startT; }
            set
            {
                startT = value;
                Invalidate();
            }
        }

        public uint IntervalTime
        {
            get { return intervalT; }
            set
            {
                intervalT = value;
                Invalidate();
            }
        }

        public float MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this discards all samples and resets MaxList to 100 and titles to "Unknown" for
        /// each channel.
        /// </summary>
        public uint ChannelNumber
        {
            get { return channelNumber; }
            set
            {
                channelNumber = value;
                InitList();
                Invalidate();
            }
        }

        public List<decimal> MaxList
        {
            get { return maxList; }
            set
            {
                maxList = value;
                Invalidate();
            }
        }

        public List<string> ChannelTitle
        {
            get { return titleList; }
            set
            {
                titleList = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Init has to run before Draw because every draw step reads fillRect, originPoint and
            // the grid intervals.
            Init();
            Draw(g);
            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (fillRect.Contains(e.Location))
            {
                Cursor.Current = Cursors.Cross;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }

            if (showValue)
            {
                bool flag = false;
                int i = -1;
                int j = -1;
                // The inner break only stops the search within one channel, so where dots of
                // several channels overlap the highest-numbered channel is reported.
                for (int k = 0; k < channelNumber; k++)
                {
                    for (int n = 0; n < rectList[k].Count; n++)
                    {
                        if (rectList[k][n].Contains(e.Location))
                        {
                            flag = true;
                            i = n;
                            j = k;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    string tipStr = "Channel Number: " + Convert.ToString(j + 1) + "\n";
                    tipStr = tipStr + "Max Value: " + maxList[j].ToString() + "\n";
                    // rectList[j][n] belongs to sample indexValue + n, because DrawValue adds
                    // rectangles in order from indexValue; with indexValue 5 the third dot (n = 2)
                    // shows sample 7.
                    tipStr = tipStr + "Value: " + valueList[j][i + indexValue].ToString();
                    toolTipProfile.SetToolTip(this, tipStr);
                    toolTipProfile.Active = true;
                }
                else
                {
                    toolTipProfile.Active = false;
                }
            }
            else
            {
                toolTipProfile.Active = false;
            }
            base.OnMouseMove(e);
        }

        private void Init()
        {
            // Layout from the client size with integer math: a 625 x 360 control gives X 62, Y 72,
            // width 562 and height 252, so the origin is (62, 324).
            fillRect.X = this.ClientRectangle.Width * 10 / 100;
            fillRect.Y = this.ClientRectangle.Height * 20 / 100;
            fillRect.Width = this.ClientRectangle.Width * 90 / 100;
            fillRect.Height = this.ClientRectangle.Height * 70 / 100;
            originPoint = new PointF(fillRect.X, fillRect.Y + fillRect.Height);
            if (xGrid != 0)
            {
                // Float division, so 562 split into 10 divisions gives 56.2 px each.
                intervalW = fillRect.Width / xGrid;
            } if (yGrid != 0)
            {
                intervalH = fillRect.Height / yGrid;
            }
        }

        private void InitList()
        {
            if (channelNumber != 0)
            {
                // New arrays drop every earlier sample and rectangle.
                valueList = new List<decimal>[channelNumber];
                rectList = new List<RectangleF>[channelNumber];
                // maxList and titleList are cleared in place, so references already handed out see
                // the new defaults.
                maxList.Clear();
                titleList.Clear();
                for (int i = 0; i < channelNumber; i++)
                {
                    valueList[i] = new List<decimal>();
                    rectList[i] = new List<RectangleF>();
                    // Each set of ChannelNumber starts from these defaults. Assign MaxList and
                    // ChannelTitle after ChannelNumber so they are replaced.
                    maxList.Insert(i, 100);
                    titleList.Insert(i, "Unknown");
                }
                // Existing colors are kept and only the shortfall is filled; with one color and
                // three channels, two red entries are appended.
                int offset = colorList.Count;
                if (colorList.Count < channelNumber)
                {
                    for (int i = 0; i < channelNumber - offset; i++)
                    {
                        colorList.Insert(colorList.Count, Color.Red);
                    }
                }
            }
        }
        
        private void DrawBack(Graphics g)
        {

            PointF titlePoint = new PointF();
            Font titleFont = new Font("Arial", 10.5f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
            // Moving the origin to 90% of the height and rotating by -90 degrees draws the title
            // vertically, reading upwards along the left edge.
            g.TranslateTransform(0, this.ClientRectangle.Height * 90 / 100);
            g.RotateTransform(-90f);
            string title = "Profile curve";
            titlePoint = new PointF(0, 0);
            g.DrawString(title, titleFont, Brushes.Black, titlePoint);
            // Later drawing uses untransformed control coordinates.
            g.ResetTransform();

            // The legend box runs from the plot's top-left corner up, across a cut corner and
            // along to the right edge; with fillRect at (62, 72) and width 562 the points are
            // (62,72), (62,36), (80,18), (624,18), (624,72), closed back at p1.
            PointF p1 = new PointF(fillRect.X, fillRect.Y);
            PointF p2 = new PointF(fillRect.X, fillRect.Y / 2);
            PointF p3 = new PointF(fillRect.X + fillRect.Y / 4, fillRect.Y / 4);
            PointF p4 = new PointF(fillRect.X + fillRect.Width, fillRect.Y / 4);
            PointF p5 = new PointF(fillRect.X + fillRect.Width, fillRect.Y);
            PointF[] trapezoidPoints = new PointF[]
            {
                p1, p2, p3, p4, p5, p1,
            };
            g.FillPolygon(new SolidBrush( Color.FromArgb(255, 255, 219)), trapezoidPoints);
            g.DrawLines(new Pen(Color.Black, 0.3f), trapezoidPoints);

            titleFont = new Font("Arial", 8, FontStyle.Italic, GraphicsUnit.Point);

            // With fillRect.Y 72 the first row starts at x 80 with titlePoint.Y 32, so its line is
            // drawn at y 38.4.
            titlePoint = new PointF(fillRect.X + fillRect.Y / 4, fillRect.Y / 2 - 4);
            float tp1 = titlePoint.X;
            float tp2 = titlePoint.Y * 1.2f;
            for (int i = 0; i < titleList.Count; i++)
            {
                SolidBrush sb = new SolidBrush(colorList[i]);
                // When the next entry would run past the plot width, drawing moves to a second row
                // at titlePoint.Y * 1.8, 57.6 in the 72 px example; a further wrap multiplies
                // again to about 103.7, which passes the plot top and ends the legend, so at most
                // two rows are drawn.
                if ((tp1 - fillRect.X) + g.MeasureString(titleList[i], titleFont).Width + lineL > fillRect.Width)
                {
                    tp1 = fillRect.X + fillRect.Y / 4;
                    tp2 = titlePoint.Y * 1.8f;
                    titlePoint.Y = tp2;
                    if (tp2 + g.MeasureString(titleList[i], titleFont).Height / 2 > fillRect.Y)
                    {
                        // Leaving here skips only the remaining titles; Draw still draws the grid
                        // and curves afterwards.
                        return;
                    }
                }
                g.DrawLine(new Pen(colorList[i]), new PointF(tp1, tp2), new PointF(tp1 + lineL, tp2));
                g.FillEllipse(sb, tp1 + 5.5f, tp2 - 2f, pointR, pointR);
                // Dividing by 1.2 puts the text top at titlePoint.Y on the first row, so the line
                // sits about level with the text's middle.
                g.DrawString(titleList[i], titleFont, sb, new PointF(tp1 + lineL, tp2 / 1.2f));
                // Advance past the line, a 7.5 px gap and the measured title width.
                tp1 = tp1 + lineL + 7.5f + g.MeasureString(titleList[i], titleFont).Width;
            }
        }

        private void DrawGrid(Graphics g)
        {
            PointF gridPoint1;
            Font gridFont = new Font("Arial", 10.5f, FontStyle.Regular, GraphicsUnit.Point);
            for (int i = 0; i < yGrid; i++)
            {
                // Stripes fill from the bottom up, alternating the two colors, each spanning one Y
                // division.
                gridPoint1 = new PointF(originPoint.X, originPoint.Y - intervalH * (i + 1));
                RectangleF rect = new RectangleF(gridPoint1, new SizeF(fillRect.Width, intervalH));
                if (i % 2 == 0)
                {
                    g.FillRectangle(new SolidBrush(gridColor1), rect);
                }
                else
                {
                    g.FillRectangle(new SolidBrush(gridColor2), rect);
                }
                g.DrawLine(new Pen(Color.Black), gridPoint1, new PointF(gridPoint1.X - 2, gridPoint1.Y));
                // With maxValue 100 and yGrid 4 the labels read 25, 50, 75 and 100 from bottom to
                // top.
                string gridtext = Convert.ToString(Math.Round(maxValue / (float)yGrid * (i + 1), 0));
                g.DrawString(gridtext, gridFont, Brushes.Black,
                    new PointF(originPoint.X - 4 - g.MeasureString(gridtext, gridFont).Width, gridPoint1.Y - 4));
            }

            for (int i = 0; i < xGrid; i++)
            {
                float X = originPoint.X + intervalW * (i + 1);
                g.DrawLine(new Pen(Color.FromArgb(224, 225, 227)),
                    new PointF(X, originPoint.Y),
                    new PointF(X, fillRect.Y));
                g.DrawLine(new Pen(Color.Black),
                    new PointF(X, originPoint.Y),
                    new PointF(X, originPoint.Y + 2));
                // With startT 0 and intervalT 5 the vertical lines are labelled 5, 10, 15 and so
                // on; the origin label is drawn separately below.
                g.DrawString(Convert.ToString(startT + (i + 1) * intervalT), this.Font, Brushes.Black, new PointF(X - 4, originPoint.Y + 4));
            }
            // The X axis extends to the right edge of the control, past the plot area.
            g.DrawLine(new Pen(Color.Black),
                    new PointF(originPoint.X - 2, originPoint.Y),
                    new PointF(this.ClientRectangle.Width, originPoint.Y));
            g.DrawString(Convert.ToString(startT), gridFont, Brushes.Black, new PointF(originPoint.X - 2, originPoint.Y + 4));
            g.DrawLine(new Pen(Color.Black), new PointF(originPoint.X, originPoint.Y + 2), new PointF(originPoint.X, fillRect.Y));
            g.DrawString("0", gridFont, Brushes.Black, new PointF(originPoint.X - 4 - g.MeasureString("0", this.Font).Width, originPoint.Y - 4));

            gridFont = new Font("Arial", 10.5f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point);
            // Y unit label at a quarter of the left and top margins.
            gridPoint1 = new PointF(fillRect.X / 4, fillRect.Y / 4);
            g.DrawString("( % )", gridFont, Brushes.Black,gridPoint1);
            g.DrawString("Time", gridFont, Brushes.Black, new PointF(originPoint.X + fillRect.Width * 9/ 10, originPoint.Y + this.ClientRectangle.Height / 30));
        }

        private void DrawValue(Graphics g)
        {
            // All rectangles are cleared first, so hidden or skipped channels leave no stale
            // tooltip targets.
            for(int i = 0; i < channelNumber; i++)
            {
                rectList[i].Clear();
            }
            for (int i = 0; i < channelNumber; i++)
            {
                if (!showMult && !(i == channelIndex))
                {
                    continue;
                }
                // One point per vertical grid line including the origin; xGrid 10 shows 11 points.
                // Near the end of the data only Count - indexValue remain. Fewer than 2, there or
                // with xGrid 0, are skipped because DrawCurve needs at least two points.
                uint showPoint = xGrid + 1;
                // With xGrid 10, 15 samples and indexValue 8, only 7 samples remain, so showPoint
                // becomes 7.
                if (showPoint > valueList[i].Count - indexValue)
                {
                    showPoint = Convert.ToUInt32(valueList[i].Count);
                    showPoint = Convert.ToUInt32(Math.Abs(showPoint - indexValue));
                }
                if (showPoint < 2)
                {
                    continue;
                }
                // tempP is filled from index 0 up to showPoint - 1, because only samples below
                // Count are placed.
                PointF[] tempP = new PointF[showPoint];
                for (int j = 0; j < xGrid + 1; j++)
                {
                    if (valueList[i].Count > 0)
                    {
                        if (indexValue + j < valueList[i].Count)
                        {
                            // The -2 offsets centre the 4 px dot on the sample position; prePoint
                            // adds 2 back so the curve passes through dot centres.
                            float X = originPoint.X + intervalW * j - 2;
                            // Decimal division by the channel maximum: 50 against 100 on a 252 px
                            // plot puts the point 126 px above the origin.
                            float Y = originPoint.Y - Convert.ToSingle(valueList[i][indexValue + j] / maxList[i]) * fillRect.Height - 2;
                            SolidBrush sb = new SolidBrush(colorList[i]);
                            g.FillEllipse(sb, X, Y, pointR, pointR);
                            rectList[i].Insert(rectList[i].Count, new RectangleF(X, Y, pointR, pointR));
                            prePoint = new PointF(X + 2, Y + 2);
                            tempP[j] = prePoint;
                        }
                    }
                }
                // A tension of 0.2 rounds the corners only slightly, keeping the curve close to
                // straight segments between dots.
                g.DrawCurve(new Pen(colorList[i], 1), tempP, 0.2f);
            }
        }

        private void Draw(Graphics g)
        {
            // Antialiasing applies both to the control and to exported images drawn through
            // GetImage.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Later layers paint over earlier ones, so the curves stay above the grid stripes.
            DrawBack(g);
            DrawGrid(g);
            DrawValue(g);
        }

        /// <summary>
        /// Reuses the layout from the last paint, since Init is not called here.
        /// </summary>
        private Bitmap GetImage()
        {
            // The bitmap covers the whole control, margins included.
            Bitmap image = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                Draw(g);
            }
            return image;
        }

        public void AddValue(decimal value, uint index)
        {
            // index must be below the channel count. indexValue is unchanged, so samples beyond
            // the visible window appear only after scrolling.
            valueList[index].Insert(valueList[index].Count, value);
            Invalidate();
        }

        public void MoveLeft()
        {
            if (indexValue > 0)
            {
                indexValue--;
                // StartTime is rebuilt from the position, replacing any value set directly; with
                // intervalT 5 and indexValue 3 it becomes 15.
                startT = Convert.ToUInt32(intervalT * indexValue);
                Invalidate();
            }
        }

        public void MoveRight()
        {
            uint max = 0;
            for(int i = 0; i < channelNumber; i++)
            {
                // Scrolling is limited by the longest channel.
                max = max > valueList[i].Count ? max : Convert.ToUInt32(valueList[i].Count);
            }
            // The long cast keeps the subtraction signed when there are fewer samples than points
            // in a window. With 15 samples and xGrid 10, indexValue stops at 4, showing samples 4
            // to 14.
            if (indexValue < (long)max - xGrid - 1)
            {
                indexValue++;
                startT = Convert.ToUInt32(intervalT * indexValue);
                Invalidate();
            }
        }

        public void ReturnLeft()
        {
            indexValue = 0;
            startT = Convert.ToUInt32(intervalT * indexValue);
            Invalidate();
        }

        public void ReturnRight()
        {
            uint max = 0;
            for (int i = 0; i < channelNumber; i++)
            {
                max = max > valueList[i].Count ? max : Convert.ToUInt32(valueList[i].Count);
            }
            // Same last window as MoveRight; Math.Max returns 0 when all samples fit.
            indexValue = Math.Max(0, (int)max - (int)xGrid - 1);
           
            if (indexValue > 0)
            {
                startT = Convert.ToUInt32(intervalT * indexValue);
                Invalidate();
            }
        }

        public void Clear()
        {
            // channelNumber 0 makes drawing, hit-testing and scrolling loop over no channels until
            // ChannelNumber is set again, which rebuilds the lists.
            for(int i = 0; i < channelNumber; i++)
            {
                valueList[i].Clear();
                rectList[i].Clear();
                titleList.Clear();
                maxList.Clear();
            }
            indexValue = 0;
            startT = 0;
            channelNumber = 0;
            Invalidate();
        }

        private void toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Stream stream = saveFileDialog.OpenFile();
                if (stream != null)
                {
                    System.Drawing.Imaging.ImageFormat format =
                        System.Drawing.Imaging.ImageFormat.Png;
                    // FilterIndex counts from 1 in filter order; PNG is kept for any other value.
                    switch (saveFileDialog.FilterIndex)
                    {
                        case 1:
                            format = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                        case 2:
                            format = System.Drawing.Imaging.ImageFormat.Gif;
                            break;
                        case 3:
                            format = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case 4:
                            format = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;
                        case 5:
                            format = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;
                        default:
                            break;
                    }

                    //保存图像
                    Image image = GetImage();
                    // The image is rendered from the current state onto a new bitmap, not copied
                    // from the screen.
                    image.Save(stream, format);
                    stream.Close();
                }
            }
        }

        private void toolStripMenuItemShowValues_Click(object sender, EventArgs e)
        {
            // No repaint is needed, since the flag only decides whether the next mouse move shows
            // a tooltip.
            showValue = !showValue;
            toolStripMenuItemShowValues.Checked = showValue;
        }
    }
}
