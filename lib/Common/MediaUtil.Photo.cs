using System;

namespace Common
{
    /// <summary>Where an uploaded photo goes: a folder per day.</summary>
    public static partial class MediaUtil
    {
        /// <summary>Today's folder, yyyyMM/dd.</summary>
        public static string CreatePhotoUpDir()
        {
            return DateTime.Now.ToString("yyyyMM'/'dd");
        }

        /// <summary>The photo's path under the photo root: /folder/name.</summary>
        public static string CreatePhotoPath(string dir, string name)
        {
            return "/" + dir + "/" + name;
        }
    }
}
