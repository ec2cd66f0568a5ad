/*
 * Groups the ID and fade-out time that a stop request carries.
 */
namespace Dranonor.Audio.Param
{
    /// <summary>
    /// PlayParamと違い，インスタンスが作られていることを前提
    /// </summary>
    public class StopParam
    {
        public string ID = "";
        public float FadeOutTime;
    }
}
