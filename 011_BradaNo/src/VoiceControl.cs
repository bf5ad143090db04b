namespace BradaNo
{
    using System;
    using System.Drawing;
    using System.Media;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    /// <summary>
    /// UserControl that plays the voice comment of an image (a WAV file) with the framework's
    /// sound player: a play / pause button and a stop button. The player can't hold a place in the
    /// sound, so pause stops it and play starts it from the beginning.
    /// </summary>
    public class VoiceControl : UserControl
    {
        private readonly ButtonX _buttonPlayPause = new ButtonX { Text = "Play", Width = 60, Dock = DockStyle.Left };
        private readonly ButtonX _buttonStop = new ButtonX { Text = "Stop", Width = 60, Dock = DockStyle.Left };
        private readonly System.Windows.Forms.ToolTip _toolTip = new System.Windows.Forms.ToolTip();
        private SoundPlayer _player;
        private string _fileName;

        public VoiceControl()
        {
            _buttonPlayPause.Click += (s, e) => { if (IsPlaying) Stop(); else Play(); };
            _buttonStop.Click += (s, e) => Stop();
            Controls.Add(_buttonStop);
            Controls.Add(_buttonPlayPause);
        }

        public bool IsPlaying { get; private set; }

        /// <summary>The WAV file to play.</summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                Close();
                _fileName = value;
            }
        }

        public string PlayPauseTooltip
        {
            set { _toolTip.SetToolTip(_buttonPlayPause, value); }
        }

        public string StopTooltip
        {
            set { _toolTip.SetToolTip(_buttonStop, value); }
        }

        public void Play()
        {
            if (string.IsNullOrEmpty(_fileName))
                return;
            if (_player == null)
                _player = new SoundPlayer(_fileName);
            _player.Play();
            IsPlaying = true;
            _buttonPlayPause.Text = "Pause";
        }

        public void Stop()
        {
            if (_player != null)
                _player.Stop();
            IsPlaying = false;
            _buttonPlayPause.Text = "Play";
        }

        /// <summary>Lets go of the sound file.</summary>
        public void Close()
        {
            Stop();
            if (_player != null)
            {
                _player.Dispose();
                _player = null;
            }
        }
    }
}
