// Stands in for the Windows Phone platform: XNA's media library and player. The library holds
// the songs and picture albums that a test or the example adds; the player plays nothing aloud
// and only keeps its state and the song on play.
namespace Microsoft.Xna.Framework.Media
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;

    public enum MediaState
    {
        Stopped,
        Playing,
        Paused
    }

    public enum MediaSourceType
    {
        LocalDevice,
        WindowsMediaConnect
    }

    public sealed class Song
    {
        /// <summary>
        /// XNA's Song has no public constructor (songs come from a MediaLibrary or Song.FromUri);
        /// this one makes a song from a name alone.
        /// </summary>
        public Song(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class Picture
    {
        private readonly byte[] _image;

        /// <summary>
        /// XNA's Picture has no public constructor; this one takes a name and the image bytes that
        /// GetImage returns.
        /// </summary>
        public Picture(string name, byte[] image)
        {
            Name = name;
            _image = image;
        }

        public string Name { get; private set; }

        public Stream GetImage()
        {
            return new MemoryStream(_image, false);
        }
    }

    /// <summary>
    /// XNA's SongCollection is read-only; this one derives from Collection, so songs can be added
    /// and cleared.
    /// </summary>
    public sealed class SongCollection : Collection<Song>
    {
    }

    public sealed class PictureCollection : Collection<Picture>
    {
    }

    public sealed class PictureAlbumCollection : Collection<PictureAlbum>
    {
    }

    public sealed class PictureAlbum
    {
        private readonly PictureAlbumCollection _albums = new PictureAlbumCollection();
        private readonly PictureCollection _pictures = new PictureCollection();

        public PictureAlbum(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public PictureAlbumCollection Albums
        {
            get { return _albums; }
        }

        public PictureCollection Pictures
        {
            get { return _pictures; }
        }
    }

    public sealed class MediaSource
    {
        private static readonly MediaSource[] _sources = { new MediaSource(MediaSourceType.LocalDevice) };

        private MediaSource(MediaSourceType mediaSourceType)
        {
            MediaSourceType = mediaSourceType;
        }

        public MediaSourceType MediaSourceType { get; private set; }

        public static IList<MediaSource> GetAvailableMediaSources()
        {
            return _sources;
        }
    }

    /// <summary>
    /// Every library shows the one device's songs and pictures.
    /// </summary>
    public sealed class MediaLibrary
    {
        private static readonly SongCollection _songs = new SongCollection();
        private static readonly PictureAlbum _rootPictureAlbum = new PictureAlbum("Pictures");

        public MediaLibrary()
        {
        }

        public MediaLibrary(MediaSource mediaSource)
        {
        }

        public SongCollection Songs
        {
            get { return _songs; }
        }

        public PictureAlbum RootPictureAlbum
        {
            get { return _rootPictureAlbum; }
        }
    }

    public sealed class MediaQueue
    {
        public Song ActiveSong { get; internal set; }
    }

    public static class MediaPlayer
    {
        private static readonly MediaQueue _queue = new MediaQueue();
        private static MediaState _state = MediaState.Stopped;

        public static event EventHandler<EventArgs> MediaStateChanged;

        public static MediaState State
        {
            get { return _state; }
        }

        public static MediaQueue Queue
        {
            get { return _queue; }
        }

        public static void Play(Song song)
        {
            _queue.ActiveSong = song;
            SetState(MediaState.Playing);
        }

        public static void Stop()
        {
            SetState(MediaState.Stopped);
        }

        public static void Pause()
        {
            if (_state == MediaState.Playing)
                SetState(MediaState.Paused);
        }

        public static void Resume()
        {
            if (_state == MediaState.Paused)
                SetState(MediaState.Playing);
        }

        private static void SetState(MediaState state)
        {
            if (_state == state)
                return;
            _state = state;
            if (MediaStateChanged != null)
                MediaStateChanged(null, EventArgs.Empty);
        }
    }
}
