using UnityEngine;

namespace Doozy.Engine.UI
{
}
