/*
 * Swaps the sprites of every renderer in SR when Global.BW changes. When the flag turns on,
 * renderer i gets SpriteChanger0[i]; when it turns off, it gets SpriteChanger1[i]. The private BW
 * copy makes each swap run once per change instead of every frame. N walks the sprite array in
 * step with SR and is reset to zero afterwards. Both sprite arrays therefore need at least as many
 * entries as SR.
 */
using UnityEngine;

public class TextureChanger : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] SR;
    [SerializeField]
    private Sprite[] SpriteChanger0;
    [SerializeField]
    private Sprite[] SpriteChanger1;
    private bool BW;
    private int N;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       if (Global.BW)
       {
            if (!BW)
            {
                foreach (SpriteRenderer SRout in SR)
                {
                    SRout.sprite = SpriteChanger0[N];
                    N++;
                }
                N = 0;
                BW = true;
            }
            
       }
       else if (BW)
       {
            foreach (SpriteRenderer SRout in SR)
            {
                SRout.sprite = SpriteChanger1[N];
                N++;
            }
            N = 0;
            BW = false;
       }
    }
}
