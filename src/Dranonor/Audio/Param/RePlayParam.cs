/*
 * Groups the ID, fade-in time and volume that a replay request carries.
 */
namespace Dranonor.Audio.Param
{
    /// <summary>
    /// PlayParamと違い，インスタンスが作られていることを前提
    /// </summary>
    public class RePlayParam
    {
        public string ID = "";
        public float FadeInTime = 0f;
        public float MyVolume = 1;
    }

}
