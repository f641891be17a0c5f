// Stand-ins for the DOTween and Spine runtimes: LevelControl and WheelControler import their
// namespaces and call nothing in them, so each holds one empty type.
namespace DG.Tweening
{
    public class DOTween
    {
    }
}

namespace DG.Tweening.Core
{
    public class DOTweenComponent
    {
    }
}

namespace Spine
{
    public class AnimationState
    {
    }
}
