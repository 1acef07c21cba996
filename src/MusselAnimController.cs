/*
 * Starts and stops every child Animator together by toggling a bool parameter whose name is set in
 * the inspector. Starting also gives each animator its own random speed between 0.5 and 1.5.
 */
using UnityEngine;

public class MusselAnimController : MonoBehaviour
{
    private Animator[] anims;      
    private float animSpeed;
    [SerializeField] private string canStart = "canStart";
    void Awake()
    {
        anims=GetComponentsInChildren<Animator>();
    }

    public void StartAnimation()
    {
        for (int a = 0; a < anims.Length; a++)
        {
            anims[a].SetBool(canStart,true);
            animSpeed = Random.Range(0.5f, 1.5f);
            anims[a].speed = animSpeed;
        }
    }

    public void FinishAnimation()
    {
        for (int a = 0; a < anims.Length; a++)
        {
            anims[a].SetBool(canStart,false);
        }
    }
}
