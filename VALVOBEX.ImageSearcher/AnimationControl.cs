/*
 * Draws a busy indicator of eight small dots on a circle. While the timer runs, one dot is drawn
 * orange and moves on one place every 100 ms. Stop halts the timer, returns to the first dot and
 * repaints, which draws every dot grey because the lit colour also needs the timer running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALVOBEX.ImageSearcher
{
    /// <summary>A small busy animation: a ring of dots with one lit dot running round while playing.</summary>
    public class AnimationControl : Control
    {
        public enum AVIFileTypes { FirstType, SecondType }

        private readonly Timer _timer = new Timer { Interval = 100 };
        private int _step;

        public AnimationControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            _timer.Tick += (s, e) => { _step = (_step + 1) % 8; Invalidate(); };
        }

        public AVIFileTypes AVIFileType { get; set; }

        public void Play() => _timer.Start();

        public void Stop()
        {
            _timer.Stop();
            _step = 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The radius leaves 3 pixels of margin so the 4-pixel dots, centred by the -2 offsets,
            // stay inside the control: a 40 by 30 control gives r = 30 / 2 - 3 = 12.
            float r = Math.Min(Width, Height) / 2f - 3;
            for (int i = 0; i < 8; i++)
            {
                // Dots lie 45 degrees apart. The first is at the right, and the rest go clockwise
                // because screen y grows downward.
                double a = i * Math.PI / 4;
                using (var brush = new SolidBrush(i == _step && _timer.Enabled ? Color.DarkOrange : Color.Silver))
                    e.Graphics.FillEllipse(brush, Width / 2f + (float)(r * Math.Cos(a)) - 2, Height / 2f + (float)(r * Math.Sin(a)) - 2, 4, 4);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
