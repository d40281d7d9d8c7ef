/*
 * An SQLite row holding one saved position, as text, for each VideoID.
 */
using SQLite;

namespace BrilaLin.Model
{
    public class VideoPositionDB
    {
        [PrimaryKey]
        public int VideoID { get; set; }
        public string Position { get; set; }
    }
}
