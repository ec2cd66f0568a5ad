/*
 * Base for transition parameters, where SceneName is the scene N_SceneManager loads.
 */
namespace Dranonor
{
    public abstract class SceneParam
    {
        public abstract string SceneName { get; }
    }
}
