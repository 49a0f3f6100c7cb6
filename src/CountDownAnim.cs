/*
 * Plays a countdown on this object's children. A full-opacity Fade image waits 1.5 seconds and
 * fades out over 1 second. Then "3", "2" and "1" each shrink from scale 1 to 0.5 over a second
 * with a sound, and "Go" grows to 1.5 while it fades out. Each tween is built paused and started
 * from the previous one's OnComplete, so the steps run strictly in turn, about 6.5 seconds in
 * total. When Go has faded, the root is deactivated and the optional callback runs.
 */
using UnityEngine;
using System;
using DG.Tweening;
using Assets.uMVVM.Sources.Core.Manager;
using UnityEngine.UI;
using Assets.Sources.Core.Infrastructure;
public class CountDownAnim : MonoBehaviour {

    public void StartCountDownAnim(Action onAnimComplete = null)
    {
        Transform nodeRoot = transform;

        Transform c3 = nodeRoot.FindChild("3");
        Transform c2 = nodeRoot.FindChild("2");
        Transform c1 = nodeRoot.FindChild("1");
        Text go = nodeRoot.FindChild("Go").GetComponent<Text>();
        Image fade = nodeRoot.FindChild("Fade").GetComponent<Image>();
        // Scales and alphas are reset before the tweens are built, so a repeated call starts from
        // the same state as the first.
        fade.color = new Color(fade.color.r, fade.color.g, fade.color.b, 1);

        // SetUpdate(true) runs the tween on unscaled time, so the countdown still advances when
        // Time.timeScale is zero. SetAutoKill(false) and Pause() keep the tween alive and idle
        // until PlayForward starts it.
        Tweener fadeTween = fade.DOFade(0, 1).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(1.5f).SetUpdate(true).Pause();





        c3.localScale = Vector3.one;

        Tweener c3Tween = c3.DOScale(0.5f,  1 ).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(0).SetUpdate(true).Pause();


        c2.localScale = Vector3.one;
        Tweener c2Tween = c2.DOScale(0.5f,  1 ).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(0).SetUpdate(true).Pause();


        c1.localScale = Vector3.one;

        Tweener c1Tween = c1.DOScale(0.5f,  1 ).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(0).SetUpdate(true).Pause();




        go.transform.localScale = Vector3.one;
        Tweener goScaleTween = go.transform.DOScale(1.5f,  1 ).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(0).SetUpdate(true).Pause();

        go.color = new Color(go.color.r, go.color.g, go.color.b, 1);

        Tweener goFadeTween = go.DOFade(0, 1).SetEase(Ease.Linear).SetAutoKill(false).SetDelay(0).SetUpdate(true).Pause();


        // All numbers start hidden and only the fade overlay is shown; each OnComplete below hides
        // the finished element and shows the next one.
        go.gameObject.SetActive(false);
        c3.gameObject.SetActive(false);
        c2.gameObject.SetActive(false);
        c1.gameObject.SetActive(false);
        fade.gameObject.SetActive(true);

        fadeTween.OnComplete(delegate ()
        {
            fade.gameObject.SetActive(false);
            c3.gameObject.SetActive(true);
            c3Tween.PlayForward();
            SingletonGetMono<SoundManager>.Instance.PlaySoundEffects("3");
        });
        c3Tween.OnComplete(delegate ()
        {
            c3.gameObject.SetActive(false);
            c2.gameObject.SetActive(true);
            c2Tween.PlayForward();
            SingletonGetMono<SoundManager>.Instance.PlaySoundEffects("2");



        });
        c2Tween.OnComplete(delegate ()
        {
            c2.gameObject.SetActive(false);
            c1.gameObject.SetActive(true);

            c1Tween.PlayForward();
            SingletonGetMono<SoundManager>.Instance.PlaySoundEffects("1");
        });


        c1Tween.OnComplete(delegate ()
        {
            c1.gameObject.SetActive(false);
            go.gameObject.SetActive(true);

            goFadeTween.PlayForward();
            goScaleTween.PlayForward();
            SingletonGetMono<SoundManager>.Instance.PlaySoundEffects("GO");
        });

        // Go's scale and fade both last one second, and only the fade's completion ends the
        // sequence.
        goFadeTween.OnComplete(delegate ()
        {
            go.gameObject.SetActive(false);
            // The whole countdown root is turned off here, and this method never turns it back on.
            nodeRoot.gameObject.SetActive(false);
            if (onAnimComplete != null)
            {
                onAnimComplete();
            }
        });
        fadeTween.PlayForward();






    }
}
