/*
 * Declares a video view and its source type. A page sets Source, AutoPlay and the
 * transport-control switch, while Status and Position are ordinary bindable properties that any
 * side can set. Play starts nothing by itself: it raises PlayRequested for whichever handler is
 * subscribed. VideoSource only wraps a URI string, made through FromUri.
 */
using System;
using Xamarin.Forms;

namespace FormsVideoLibrary
{
    /// <summary>
    /// NotReady comes first, so it is also default(VideoStatus).
    /// </summary>
    public enum VideoStatus
    {
        NotReady,
        Playing,
        Paused
    }

    /// <summary>
    /// A video view. The phone's renderer plays the stream and reports Status and Position; this
    /// shared part holds what the page sets and asks for.
    /// </summary>
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);
        /// <summary>
        /// Both switches default to true, so a new player plays automatically and shows its
        /// controls unless the page turns them off.
        /// </summary>
        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), true);
        public static readonly BindableProperty AreTransportControlsEnabledProperty =
            BindableProperty.Create(nameof(AreTransportControlsEnabled), typeof(bool), typeof(VideoPlayer), true);
        /// <summary>
        /// Starts at zero; a new Source does not reset it, because none of these properties has a
        /// change callback.
        /// </summary>
        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(TimeSpan), typeof(VideoPlayer), TimeSpan.Zero);
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(VideoStatus), typeof(VideoPlayer), VideoStatus.NotReady);

        /// <summary>
        /// Raised only by Play; when nothing is subscribed, Play has no effect.
        /// </summary>
        public event EventHandler PlayRequested;

        public VideoSource Source
        {
            get => (VideoSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }
        public bool AreTransportControlsEnabled
        {
            get => (bool)GetValue(AreTransportControlsEnabledProperty);
            set => SetValue(AreTransportControlsEnabledProperty, value);
        }
        public TimeSpan Position
        {
            get => (TimeSpan)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }
        public VideoStatus Status
        {
            get => (VideoStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public void Play()
        {
            PlayRequested?.Invoke(this, EventArgs.Empty);
        }
    }

    public class VideoSource
    {
        public string Uri { get; private set; }

        /// <summary>
        /// The string is stored unchecked, so null or a malformed URI is kept as it is; the private
        /// setter means only this method sets Uri.
        /// </summary>
        public static VideoSource FromUri(string uri)
        {
            return new VideoSource { Uri = uri };
        }
    }

}
