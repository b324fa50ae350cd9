/*
 * Draws a phasor diagram of three voltages and three currents as arrows from the centre of a
 * circle, with 0° at the top and angles growing clockwise. Callers set readings and angles through
 * the properties. Most setters only store the value, so a redraw comes from ShowOnline, from AUca,
 * or from the nominal, maximum and colour setters, which call Invalidate. OnPaint scales each
 * voltage against NominalVoltage and each current against MaximumCurrent to the circle's radius.
 * It converts degrees to radians and places a label near each arrow tip. Refresh puts readings,
 * angles and units back to their defaults and redraws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MeterControl
{
    public class OnlineControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container, so components stays null here and the
            // check skips the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            //
            // OnlineControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "OnlineControl";
            this.Size = new System.Drawing.Size(486, 380);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are raw phase voltages. OnPaint divides them by nominalVoltage to turn them into
        /// arrow lengths.
        /// </summary>
        private float ua = 0;
        private float ub = 0;
        private float uc = 0;

        /// <summary>
        /// These are raw phase currents. OnPaint divides them by maximumCurrent to turn them into
        /// arrow lengths.
        /// </summary>
        private float ia = 0;		
        private float ib = 0;		
        private float ic = 0;

        /// <summary>
        /// Current angles are in degrees. OnPaint adds auBA to the phase B angle and auCA to the
        /// phase C angle, so those are measured from their own voltage. The phase A current angle
        /// is measured from the top axis, where voltage A always points.
        /// </summary>
        private float auIA = 0;		
        private float auIB = 0;		
        private float auIC = 0;		

        /// <summary>
        /// These are the angles in degrees of voltages B and C measured from voltage A, which is
        /// drawn straight up.
        /// </summary>
        private float auBA = 0;		
        private float auCA = 0;		

        /// <summary>
        /// A voltage equal to nominalVoltage reaches exactly the edge of the circle.
        /// </summary>
        private float nominalVoltage = 0;
        private float nominalCurrent = 0;

        /// <summary>
        /// A current equal to maximumCurrent reaches the edge of the circle. nominalCurrent only
        /// enters the x0E1 value computed in OnPaint.
        /// </summary>
        private float maximumCurrent = 0;

        /// <summary>
        /// Refresh resets the units to these defaults.
        /// </summary>
        private string unitVoltage = "V";
        private string unitCurrent = "A";

        /// <summary>
        /// umaxColor outlines the circle and lineColor draws the two axes. Each arrow's pen colour
        /// is fixed per phase inside OnPaint before that arrow is drawn.
        /// </summary>
        private Color uColor = Color.Red;
        private Color iColor = Color.Green;
        private Color umaxColor = Color.OrangeRed;
        private Color inColor = Color.Orange;
        private Color lineColor = Color.Black;

        /// <summary>
        /// A value of 0 switches the voltage labels to "Ua-b" and "Uc-b"; any other value gives
        /// "Ua" and "Uc". It is a plain field, so changing it does not trigger a redraw.
        /// </summary>
        public int iMeterType = 1;

        public OnlineControl()
        {
            InitializeComponent();
            // With UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer, the control draws
            // itself in one buffered pass. ResizeRedraw repaints on every resize because the
            // radius depends on the control size.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); // dbl buffer
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); // dbl buffer
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #region Properties
        /// <summary>
        /// The setters from UA through AUba only store the value. After updating a batch of
        /// readings, call ShowOnline or set AUca last so the diagram redraws once.
        /// </summary>
        [Bindable(true),
        Description("Voltage, phase A"),
        Category("Meter Online")]
        public float UA
        {
            get { return this.ua; }
            set {  this.ua = value; }
        }
        [
        Bindable(true),
        Description("Voltage, phase B"),
        Category("Meter Online")]
        public float UB
        {
            get { return this.ub; }
            set { this.ub = value; }
        }
        [
        Bindable(true),
        Description("Voltage, phase C"),
        Category("Meter Online")]
        public float UC
        {
            get { return this.uc; }
            set { this.uc = value; }
        }
        [Bindable(true),
        Description("Current, phase A"),
        Category("Meter Online")]
        public float IA
        {
            get { return this.ia; }
            set { this.ia = value; }
        }
        [
        Bindable(true),
        Description("Current, phase B"),
        Category("Meter Online")]
        public float IB
        {
            get { return this.ib; }
            set { this.ib = value; }
        }
        [
        Bindable(true),
        Description("Current, phase C"),
        Category("Meter Online")]
        public float IC
        {
            get { return this.ic; }
            set { this.ic = value; }
        }
        [
        Bindable(true),
        Description("Phase shift between voltage and current in phase A"),
        Category("Meter Online")]
        public float AUia
        {
            get { return this.auIA; }
            set { this.auIA = value; }
        }
        [
        Bindable(true),
        Description("Phase shift between voltage and current in phase B"),
        Category("Meter Online")]
        public float AUib
        {
            get { return this.auIB; }
            set { this.auIB = value; }
        }
        [
        Bindable(true),
        Description("Phase shift between voltage and current in phase C"),
        Category("Meter Online")]
        public float AUic
        {
            get { return this.auIC; }
            set { this.auIC = value; }
        }
        [
        Bindable(true),
        Description("Phase shift of voltage, phase B to A"),
        Category("Meter Online")]
        public float AUba
        {
            get { return this.auBA; }
            set { this.auBA = value; }
        }
        [
        Bindable(true),
        Description("Phase shift of voltage, phase C to A"),
        Category("Meter Online")]
        public float AUca
        {
            get { return this.auCA; }
            // This is the only reading setter that invalidates, so assigning it last redraws every
            // value set before it.
            set { this.auCA = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Voltage unit"),
        Category("Meter Online")]
        public string UnitVoltage
        {
                set { this.unitVoltage = value; }
        }
        [
        Bindable(true),
        Description("Current unit"),
        Category("Meter Online")]
        public string UnitCurrent
        {
            set { this.unitCurrent = value; }
        }
        [
        Bindable(true),
        Description("Nominal Voltage"),
        Category("Meter Online")]
        public float NominalVoltage
        {
            get { return this.nominalVoltage; }
            // A value of zero makes the voltage lengths in OnPaint infinite or NaN, because float
            // division does not throw at that point.
            set { this.nominalVoltage = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Nominal Current"),
        Category("Meter Online")]
        public float NominalCurrent
        {
             get { return this.nominalCurrent; }
            set { this.nominalCurrent = value; this.Invalidate(); }

        }
        [
        Bindable(true),
        Description("Maximum Current"),
        Category("Meter Online")]
        public float MaximumCurrent
        {
            get { return this.maximumCurrent; }
            // A value of zero gives infinite or NaN current lengths in OnPaint and makes x0E1 fall
            // back to the full radius.
            set { this.maximumCurrent = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Voltage Color"),
        Category("Meter Online")]
        public Color UColor
        {
            get { return this.uColor; }
            set { this.uColor = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Current Color"),
        Category("Meter Online")]
        public Color IColor
        {
            get { return this.iColor; }
            set { this.iColor = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Nominal Voltage Color"),
        Category("Meter Online")]
        public Color UmaxColor
        {
            get { return this.umaxColor; }
            set { this.umaxColor = value; this.Invalidate(); }
        }
        [
        Bindable(true),
        Description("Nominal Current Color"),
        Category("Meter Online")]
        public Color InColor
        {
            get { return this.inColor; }
            set { this.inColor = value; this.Invalidate(); }
        }
        #endregion

        public override void Refresh()
        {
            // base.Refresh repaints immediately with the old readings. The fields are cleared
            // afterwards, and Invalidate then queues a second paint of the empty diagram. Nominal,
            // maximum and colour settings are kept.
            base.Refresh();
            this.ua = 0;
            this.ub = 0;
            this.uc = 0;
            this.ia = 0;
            this.ib = 0;
            this.ic = 0;
            this.auIA = 0;
            this.auIB = 0;
            this.auIC = 0;
            this.auBA = 0;
            this.auCA = 0;
            this.unitVoltage = "V";
            this.unitCurrent = "A";
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The catch below is empty, so an exception during drawing ends the paint with
            // whatever was already drawn and raises no error.
            try
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                // Width / 2 and Height / 2 are integer divisions done before conversion to float,
                // so odd sizes lose the half pixel.
                float x0 = this.Width / 2;
                float y0 = this.Height / 2;
                PointF p0 = new Point(this.Width / 2, this.Height / 2);
                // The radius is five sixths of half the smaller side, computed in integers, then
                // reduced by 5. For the default 486×380: 380/2=190, 190*5=950, 950/6=158, and
                // 158-5 gives 153.
                float dRadius = (this.Width > this.Height) ? Convert.ToSingle(this.Height / 2 * 5 / 6) : Convert.ToSingle(this.Width / 2 * 5 / 6);
                dRadius = dRadius - 5;

                float cleftRectEllipse = x0 - dRadius;
                float ctopRectEllipse = y0 - dRadius;
                // This rectangle bounds the circle. It is also used below to test whether an arrow
                // tip falls inside the circle.
                RectangleF rectE1 = new RectangleF(cleftRectEllipse, ctopRectEllipse, 2 * dRadius, 2 * dRadius);

                Font font = new Font(this.Font.Name.ToString(), 11.5f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                g.DrawEllipse(new Pen(umaxColor), rectE1);

                // Both axes run 15 pixels past the circle on each side.
                PointF p1 = new Point(this.Width / 2 - (int)dRadius - 15, this.Height / 2);
                PointF p2 = new Point(this.Width / 2 + (int)dRadius + 15, this.Height / 2);
                Font fontIcon = new Font(this.Font.Name.ToString(), 10f, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                g.DrawLine(new Pen(lineColor), p1, p2);
                p1 = new Point(this.Width / 2,  this.Height / 2 - (int)dRadius -15);
                p2 = new Point(this.Width / 2, this.Height / 2 + (int)dRadius + 15);
                g.DrawLine(new Pen(lineColor), p1, p2);

                // The angle labels match the arrow mapping: 90° on the right, -90° on the left, 0°
                // at the top and 180° at the bottom.
                g.DrawString("90°", fontIcon, Brushes.Black, (PointF)new Point(this.Width / 2 + (int)dRadius +5, this.Height / 2 +6));
                g.DrawString("-90°", fontIcon, Brushes.Black, (PointF)new Point(this.Width / 2 - (int)dRadius -25, this.Height / 2 +6));
                g.DrawString("0°", fontIcon, Brushes.Black, (PointF)new Point(this.Width / 2 -20, this.Height / 2 - (int)dRadius - 20));
                g.DrawString("180°", fontIcon, Brushes.Black, (PointF)new Point(this.Width / 2 - 30, this.Height / 2 + (int)dRadius + 15));


                float x0E1 = 0;

                // With a maximum current set, x0E1 is the distance a current equal to
                // nominalCurrent would reach. For example, radius 153, nominal 5 and maximum 10
                // give 76.5. Otherwise x0E1 is the full radius.
                if (maximumCurrent != 0)
                {
                    x0E1 = dRadius * nominalCurrent / maximumCurrent;
                    float cleftRectE1 = x0 - x0E1;
                    float ctopRectE1 = y0 - x0E1;
                    font = new Font(this.Font.Name.ToString(), 8f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                }
                else
                    x0E1 = dRadius;

                // For example, radius 153, nominal 230 and ua 115 give an arrow 76.5 long.
                // Readings above nominal extend beyond the circle.
                float lengthUA = ua / nominalVoltage * dRadius;
                float lengthUB = ub / nominalVoltage * dRadius;
                float lengthUC = uc / nominalVoltage * dRadius;

                // Currents scale the same way but against maximumCurrent, so only a current above
                // the maximum can leave the circle.
                float lengthIA = ia / maximumCurrent * dRadius;
                float lengthIB = ib / maximumCurrent * dRadius;
                float lengthIC = ic / maximumCurrent * dRadius;

                // Math.Sin and Math.Cos take radians, so degrees are multiplied by π/180. For
                // example, 120° becomes about 2.094.
                float angleIA = Convert.ToSingle(auIA * Math.PI / 180);
                float angleIB = Convert.ToSingle(auIB * Math.PI / 180);
                float angleIC = Convert.ToSingle(auIC * Math.PI / 180);

                float angleUBA = Convert.ToSingle(auBA * Math.PI / 180);
                float angleUCA = Convert.ToSingle(auCA * Math.PI / 180);

                float cXAxis = 0;
                float cYAxis = 0;

                // The arrow cap is 3 wide and 10 long and is filled. One pen is reused for all six
                // arrows, and its colour is changed before each line.
                AdjustableArrowCap bigArrow = new AdjustableArrowCap(3, 10, true);
                Pen pU = new Pen(uColor);
                pU.Width = 2;

                pU.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                pU.CustomEndCap = bigArrow;

                //UA
                if (ua > 0)
                {
                    // Only a positive voltage draws an arrow and label. Phase A is the reference,
                    // so its arrow always points straight up whatever the angles are.
                    cXAxis = x0;
                    cYAxis = y0 - lengthUA;
                    pU.Color = Color.Orange;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    // When the tip lies outside the circle, meaning the voltage is above nominal,
                    // the label moves back to half the radius on the same vertical line.
                    if (!rectE1.Contains(new PointF(cXAxis, cYAxis)))
                        cYAxis = y0 - Convert.ToSingle(dRadius * 5 / 10);
                    if (iMeterType == 0)
                        g.DrawString("Ua-b", this.Font, Brushes.Orange, new PointF(cXAxis, cYAxis));
                    else
                        g.DrawString("Ua", this.Font, Brushes.Orange, new PointF(cXAxis, cYAxis));
                }

                //UB
                if (ub > 0)
                {
                    // Using sin for x and minus cos for y turns an angle into a clockwise
                    // direction from the top, because screen y grows downward. At 120°, sin is
                    // 0.866 and cos is -0.5, so the tip lies right of and below the centre.
                    cXAxis = x0 + Convert.ToSingle(lengthUB * Math.Sin(angleUBA));
                    cYAxis = y0 - Convert.ToSingle(lengthUB * Math.Cos(angleUBA));
                    pU.Color = Color.Green;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    // Inside the circle, the label is offset 10·sin(angle) right and 10·sin(angle)
                    // up from the tip. Outside, it is pulled in along the arrow to a fixed
                    // fraction of the radius. Each phase uses its own fraction (Ub 0.7, Uc 0.9, Ia
                    // 0.4, Ib 0.6, Ic 0.8), so pulled-in labels sit at different distances.
                    if (rectE1.Contains(new PointF(cXAxis, cYAxis)))
                    {
                        g.DrawString("Ub", this.Font, Brushes.Green, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleUBA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleUBA))));
                    }
                    else
                    {
                        cXAxis = x0 + Convert.ToSingle(dRadius * 7 / 10 * Math.Sin(angleUBA));
                        cYAxis = y0 - Convert.ToSingle(dRadius * 7/10 * Math.Cos(angleUBA));
                        g.DrawString("Ub", this.Font, Brushes.Green, new PointF(cXAxis,  cYAxis));
                    }
                }

                //UC
                if (uc > 0)
                {
                    // Voltage C is placed the same way as voltage B but uses the C-to-A angle.
                    cXAxis = x0 + Convert.ToSingle(lengthUC * Math.Sin(angleUCA));
                    cYAxis = y0 - Convert.ToSingle(lengthUC * Math.Cos(angleUCA));
                    pU.Color = Color.Red;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    if (rectE1.Contains(new PointF(cXAxis, cYAxis)))
                    {
                        if (iMeterType == 0)
                            g.DrawString("Uc-b", this.Font, Brushes.Red, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleUCA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleUCA))));
                        else
                            g.DrawString("Uc", this.Font, Brushes.Red, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleUCA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleUCA))));
                    }
                    else
                    {
                        cXAxis = x0 + Convert.ToSingle(dRadius * 9 / 10 * Math.Sin(angleUCA));
                        cYAxis = y0 - Convert.ToSingle(dRadius * 9 / 10 * Math.Cos(angleUCA));
                        if (iMeterType == 0)
                            g.DrawString("Uc-b", this.Font, Brushes.Red, new PointF(cXAxis, cYAxis));
                        else
                            g.DrawString("Uc", this.Font, Brushes.Red, new PointF(cXAxis, cYAxis));
                    }
                }

                // The pen is reset to width 2 and iColor with a fresh arrow cap for the current
                // arrows. Each branch below still replaces the colour before drawing.
                pU.Width = 2;
                pU.Color = iColor;
                bigArrow = new AdjustableArrowCap(3, 10, true);
                pU.CustomEndCap = bigArrow;

                //IA
                if (ia > 0)
                {
                    // The phase A current angle is taken from the top axis directly, with no
                    // voltage angle added.
                    cXAxis = x0 + Convert.ToSingle(lengthIA * Math.Sin(angleIA));
                    cYAxis = y0 - Convert.ToSingle(lengthIA * Math.Cos(angleIA));
                    pU.Color = Color.Olive;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    if (rectE1.Contains(new PointF(cXAxis, cYAxis)))
                    {
                        // When the tip is inside the circle but the current is above 90% of
                        // maximumCurrent, the label moves in to 40% of the radius. For example, a
                        // maximum of 10 sets the threshold at 9.
                        if (ia > maximumCurrent * 90 / 100)
                        {
                            cXAxis = x0 + Convert.ToSingle(dRadius * 4 / 10 * Math.Sin(angleIA));
                            cYAxis = y0 - Convert.ToSingle(dRadius * 4 / 10 * Math.Cos(angleIA));
                            g.DrawString("Ia", this.Font, Brushes.Olive, new PointF(cXAxis,  cYAxis));
                        }
                        else
                        {
                            g.DrawString("Ia", this.Font, Brushes.Olive, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleIA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleIA))));
                        }
                    }
                    else
                    {
                        // A current beyond the maximum gets its label at 40% of the radius, drawn
                        // in dark blue instead of the arrow's colour.
                        cXAxis = x0 + Convert.ToSingle(dRadius * 4 / 10 * Math.Sin(angleIA));
                        cYAxis = y0 - Convert.ToSingle(dRadius * 4 / 10 * Math.Cos(angleIA));
                        g.DrawString("Ia", this.Font, Brushes.DarkBlue, new PointF(cXAxis, cYAxis));
                    }
                }

                //IB
                if (ib > 0)
                {
                    // The phase B current direction is its own angle plus voltage B's angle. For
                    // example, auBA 120 and auIB 30 point the arrow at 150°.
                    cXAxis = x0 + Convert.ToSingle(lengthIB * Math.Sin(angleIB + angleUBA));
                    cYAxis = y0 - Convert.ToSingle(lengthIB * Math.Cos(angleIB + angleUBA));
                    pU.Color = Color.Blue;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    if (rectE1.Contains(new PointF(cXAxis, cYAxis)))
                    {
                        if (ib > maximumCurrent * 90 / 100)
                        {
                            cXAxis = x0 + Convert.ToSingle(dRadius * 6 / 10 * Math.Sin(angleIB + angleUBA));
                            cYAxis = y0 - Convert.ToSingle(dRadius * 6 / 10 * Math.Cos(angleIB + angleUBA));
                            g.DrawString("Ib", this.Font, Brushes.Blue, new PointF(cXAxis,  cYAxis));
                        }
                        else
                        {
                            g.DrawString("Ib", this.Font, Brushes.Blue, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleIB + angleUBA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleIB + angleUBA))));
                        }
                    }
                    else
                    {
                        cXAxis = x0 + Convert.ToSingle(dRadius * 6 / 10 * Math.Sin(angleIB + angleUBA));
                        cYAxis = y0 - Convert.ToSingle(dRadius * 6 / 10 * Math.Cos(angleIB + angleUBA));
                        g.DrawString("Ib", this.Font, Brushes.DarkBlue, new PointF(cXAxis, cYAxis));
                    }
                }

                //IC
                if (ic > 0)
                {
                    // The phase C current direction is its own angle plus voltage C's angle, with
                    // the same label rules as phase B at 80% of the radius.
                    cXAxis = x0 + Convert.ToSingle(lengthIC * Math.Sin(angleIC + angleUCA));
                    cYAxis = y0 - Convert.ToSingle(lengthIC * Math.Cos(angleIC + angleUCA));
                    pU.Color = Color.Maroon;
                    g.DrawLine(pU, p0, new PointF(cXAxis, cYAxis));
                    if (rectE1.Contains(new PointF(cXAxis, cYAxis)))
                    {
                        if (ic > maximumCurrent * 90 / 100)
                        {
                            cXAxis = x0 + Convert.ToSingle(dRadius * 8 / 10 * Math.Sin(angleIC + angleUCA));
                            cYAxis = y0 - Convert.ToSingle(dRadius * 8 / 10 * Math.Cos(angleIC + angleUCA));
                            g.DrawString("Ic", this.Font, Brushes.Maroon, new PointF(cXAxis,  cYAxis));
                        }
                        else
                        {
                            g.DrawString("Ic", this.Font, Brushes.Maroon, new PointF(cXAxis + Convert.ToSingle(10 * Math.Sin(angleIC + angleUCA)), cYAxis - Convert.ToSingle(10 * Math.Sin(angleIC + angleUCA))));
                        }
                    }
                    else
                    {
                        cXAxis = x0 + Convert.ToSingle(dRadius * 8 / 10 * Math.Sin(angleIC + angleUCA));
                        cYAxis = y0 - Convert.ToSingle(dRadius * 8 / 10 * Math.Cos(angleIC + angleUCA));
                        g.DrawString("Ic", this.Font, Brushes.Maroon, new PointF(cXAxis, cYAxis));
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the largest of three values using two comparisons. For example, x=2, y=7, z=4
        /// fails x&gt;y, then passes y&gt;z and returns 7.
        /// </summary>
        private float GetMax(float x, float y, float z)
        {
            float fResult = 0;
            if (x > y)
            {
                if (x > z)
                    fResult = x;
                else
                    fResult = z;
            }
            else
            {
                if (y > z)
                    fResult = y;
                else
                    fResult = z;
            }

            return fResult;
        }

        public void ShowOnline()
        {
            // Queues a single repaint once readings have been stored through setters that do not
            // invalidate.
            this.Invalidate();
        }
    }
}
