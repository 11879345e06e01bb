/*
 * Switches every Animator in AN between two sets of clips whenever Global.BW flips. Each clip is
 * played by name only once, at the moment of change, and not again every frame.
 */
using UnityEngine;

public class AnimationChanger : MonoBehaviour
{
    [SerializeField]
    Animator[] AN;
    [SerializeField]
    AnimationClip[] SpriteChanger0;
    [SerializeField]
    AnimationClip[] SpriteChanger1;
 

    /// <summary>
    /// Last Global.BW value acted on. It starts false, so nothing plays until Global.BW first
    /// becomes true. AN, SpriteChanger0 and SpriteChanger1 are matched by index, so both clip
    /// arrays need at least as many entries as AN.
    /// </summary>
    bool BW;
    
    int N;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Global.BW){
            if (!this.BW){
                foreach(var i in AN){
                    i.Play(SpriteChanger0[N].name);
                    N++;
                }
                N=0;
                this.BW = true;
            }
        }
        else{
            if (this.BW){
                foreach(var i in AN){
                    i.Play(SpriteChanger1[N].name);
                    N++;
                }
                N=0;
                this.BW = false;
            }
        }   
    }
}
