/*
 * On Awake, runs the base class Awake, then calls HideAllView on the ViewManager singleton
 * instance.
 */
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;

public abstract class AbsSceneStart<T> : SingletonGetMono<T> where T : UnityEngine.MonoBehaviour
{

    protected override void Awake()
    {
        base.Awake();

        Singleton<ViewManager>.Instance.HideAllView();
    }


}
