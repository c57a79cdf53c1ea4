/*
 * Handles the player's trigger contacts. A "heart" raises LevelComplete. A "movingPlatform"
 * parents the player to it while inside. A "branch" or an Enemy fails the level, and gameOver
 * makes that happen once. An AnimationScript pickup plays its particles and a sound, turns itself
 * off and raises the diamond count in the UI.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
    int count = 0;
    bool gameOver;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("heart"))
        {
            EventsManager.LevelComplete?.Invoke();
            print("heart triggered");
        }

        if (other.CompareTag("movingPlatform"))
        {
            // Parenting makes the player ride with the platform; OnTriggerExit clears the parent
            // again.
            transform.parent = other.transform;
        }
        
        if (other.CompareTag("branch"))
        {
            if (gameOver) return;
            EventsManager.LevelFail?.Invoke();
            gameOver = true;
        }

        if (other.TryGetComponent(out AnimationScript animationScript))
        {
            animationScript.ps.Play();
            animationScript.TurnOff();
            SoundManager.instance.Play("star");
            count++;
            UIManager.Instance.SetDiamondText(count);
        }
        
        if (other.TryGetComponent(out Enemy enemy))
        {
            if (gameOver) return;
            gameOver = true;
            enemy.Attack();
            PlayerController.instance.stopLoop = true;
            // Player movement stops at once, but LevelFail is raised 0.4 s after the enemy's
            // attack begins.
            DOVirtual.DelayedCall(0.4f, () =>
            {
                EventsManager.LevelFail?.Invoke();
            });
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("movingPlatform"))
        {
            transform.parent = null;
        }
    }
}
