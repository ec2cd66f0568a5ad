/*
 * Converts between seconds and frames at a fixed 60 frames per second, whatever the real frame
 * rate is.
 */
namespace Dranonor
{
    public static class NFrame
    {
        /// <summary>
        /// 秒数をフレーム数に変換(標準は60fpsで計算しています)
        /// </summary>
        public static int ConvertSecToFrame(float sec)
        {
            // The cast truncates toward zero: 0.51 s gives 30.6, so 30 frames.
            return (int)(sec * 60);
        }

        /// <summary>
        /// フレーム数を秒数に変換(標準は60fpsで計算しています)
        /// </summary>
        public static float ConvertFrameToSec(int frame)
        {
            return frame / 60f;
        }
    }
}
