namespace BW720
{
    public class ProtocalEdit
    {
        /// <summary>
        /// Command codes of the packets sent to the unit, the same values as BW720InterFace.C_*.
        /// </summary>
        public enum CmdType : byte
        {
            VOLUME_CONTROL = BW720InterFace.C_VOL
        }
    }
}
