// Stand-in for the maker's COM IR SDK: an image is opened and its voice comment played. It is
// not the real library; it reads the images through the Valvobex.Cronos stand-in and plays the
// comment with the framework's WAV player, so it does not tell the owner window when the
// comment ends.
using System;
using System.IO;
using System.Media;
using Valvobex.Cronos;
using Valvobex.Cronos.IR;

namespace IRSDKLib
{
    public interface IImage
    {
        int Identifier { get; }
        void UnlockComponent(int key);

        /// <summary>Opens an IR image; 0 when it could be read.</summary>
        int Open(string fileName);
    }

    public interface ISound
    {
        /// <summary>The window the SDK would tell when playing ends.</summary>
        int OwnerHwnd { get; set; }
        void Play();
        void Pause();
        void Resume();
        void Stop();
    }

    public class IRSDKClass : IImage, ISound
    {
        private IRImage image;
        private SoundPlayer player;

        public int OwnerHwnd { get; set; }

        /// <summary>The stand-in's components carry no identifier of their own.</summary>
        public int Identifier { get; private set; }

        /// <summary>The stand-in has no component lock: its images open without it.</summary>
        public void UnlockComponent(int key)
        {
        }

        public int Open(string fileName)
        {
            try
            {
                IRImage opened = new IRImage();
                IRIO.Open(fileName, opened);
                image = opened;
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>Plays the voice comment of the image opened last, from its start.</summary>
        public void Play()
        {
            Stop();
            if (image == null || !image.Annotations.VoiceAnnotation.HasVoiceAnnotation)
                throw new InvalidOperationException("The image has no voice comment");
            MemoryStream wave = new MemoryStream();
            image.Annotations.VoiceAnnotation.Save(wave);
            wave.Position = 0;
            player = new SoundPlayer(wave);
            player.Play();
        }

        /// <summary>The framework's player cannot hold its place: pausing stops it.</summary>
        public void Pause()
        {
            Stop();
        }

        /// <summary>Plays the comment again from its start.</summary>
        public void Resume()
        {
            Play();
        }

        public void Stop()
        {
            if (player != null)
                player.Stop();
        }
    }
}
