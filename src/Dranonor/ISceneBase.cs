/*
 * Declares two enumerator-returning members, Out and Exit, for scene types to implement.
 */
using System.Collections;

namespace Dranonor
{
    public interface ISceneBase
    {
        IEnumerator Out();
        IEnumerator Exit();
    }
}
