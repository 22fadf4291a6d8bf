/*
 * Describes one source video: path, display name and extension, stream details kept as display
 * strings, duration both in milliseconds and as text, dimensions, size, and a file state. The
 * command builder reads FilePath, DisplayName, DurationInMillis, Framerate and PixelFormat. The
 * constructor gives each instance a new random UID and starts its state at Unknown.
 */
using System;

namespace Converter4Video.Model
{
    public class Video
    {
        public Guid UID { get; private set; }

        public string VideoCodec { get; set; }
        public string VideoBitrate { get; set; }

        public string PixelFormat { get; set; }

        public string Framerate { get; set; }

        public string DisplayName { get; set; }
        public string Extension { get; set; }
        public string FilePath { get; set; }

        public string ThumbnailPath { get; set; }

        public int DurationInMillis { get; set; }
        public string Duration { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }

        public string Container { get; set; }
        
        public string AudioCodec { get; set; }
        public string AudioBitrate { get; set; }
        public string AudioChannel { get; set; }


        public string FileSize { get; set; }



        public FileInfoState State { get; set; }

        public Video()
        {
            UID = Guid.NewGuid();

            State = FileInfoState.Unknown;
        }
    }
}
