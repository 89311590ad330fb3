/*
 * Represents one block on a Grid. It records the block's cell coordinates, grid and type, and
 * lazily fetches its CodeMove and CodeColor components. It plays its Animator clips for the touch,
 * ribbon and color-change effects. On clearing, it plays the clear animation with a particle burst
 * and a sound, then destroys itself once the clip has finished. Only a clear started through
 * ClearCode also shows a score popup and, for normal-colored blocks, spawns coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CodePrefab : MonoBehaviour
{
    public int X;

    public int Y;

    private Grid.CodeType type;

    private Grid grid;

    private CodeMove MoveComponent;

    private CodeColor ColorComponent;

    public AnimationClip clearAnimation;

    public AnimationClip splshAnimation;

    public AnimationClip splshAnimationStop;

    public AnimationClip coinfly;

    public AnimationClip changeColorStart;

    public AnimationClip changeColorStop;

    public AudioClip clearAudio;

    public GameObject[] spleashPrefab;

    public GameObject starEffectPrefab;

    public GameObject coins;

    public GameObject stars;

    public GameObject scoreFlys;

    private bool isSelect = false;

    private bool isAlive = true;

    private bool isSplsh = false;

    /// <summary>
    /// Score value passed to the popup when this block is cleared.
    /// </summary>
    private int codeScore = 5;
    public int CodeScore { get => codeScore; set => codeScore = value; }

    public bool IsSelect { get => isSelect; set => isSelect = value; }

    public bool IsSplsh { get => isSplsh; set => isSplsh = value; }

    public bool IsAlive { get => isAlive; set => isAlive = value; }

    void Start()
    {}

    public int getX
    {
        get
        {
            return X;
        }
        set
        {
            this.X = value;
        }
    }
    public int getY
    {
        get
        {
            return Y;
        }
        set
        {
            this.Y = value;
        }
    }

    public Grid getGrid
    {
        get {
            return grid;
        }
    }

    public Grid.CodeType getCodeType
    {
        get
        {
            return type;
        }
    }

    public CodeMove getMoveComponent
    {
        get
        {
            // The component is looked up again, and re-initialized with this block, whenever the
            // cached CodeMove has lost its reference back to its owner.
            if (MoveComponent == null||MoveComponent.CodePrefabCompent==null)
            {
                MoveComponent = GetComponent<CodeMove>();
                MoveComponent.initMoveCompent(this);
            }
            return MoveComponent;
        }
    }

    public CodeColor getColorComponent
    {
        get
        {
            if (ColorComponent == null)
            {
                ColorComponent = GetComponent<CodeColor>();
            }
            return ColorComponent;
        }
    }

    /// <summary>
    /// Sets the cell position, owning grid and block type together; the grid and type are readable
    /// only through their getters afterwards.
    /// </summary>
    public void initPos(int x, int y, Grid grid_, Grid.CodeType codeT)
    {
        X = x;
        Y = y;
        grid = grid_;
        type = codeT;
    }

    /**
  触碰方块闪烁
  **/
    public void PlaySplshCode()
    {
        // Each animation method plays its clip by name and does nothing if no Animator is
        // attached.
        Animator mAnimatior_ = GetComponent<Animator>();
        if (mAnimatior_)
        {
            mAnimatior_.Play(splshAnimation.name);
        }
    }

    /**
      方块缠身丝带消失
      **/
    public void StopSplshCode()
    {
        Animator mAnimatior_ = GetComponent<Animator>();
        if (mAnimatior_)
        {
            mAnimatior_.Play(splshAnimationStop.name);
        }
    }

    //更换方块颜色开始
    public void StartChangeCodeColor()
    {
        Animator mAnimatior_ = GetComponent<Animator>();
        if (mAnimatior_)
        {
            mAnimatior_.Play(changeColorStart.name);
        }
    }

    //更换方块颜色完成
    public void StopChangeCodeColor()
    {
        Animator mAnimatior_ = GetComponent<Animator>();
        if (mAnimatior_)
        {
            mAnimatior_.Play(changeColorStop.name);
        }
    }

    /// <summary>
    /// ClearCode runs the full clear with popup and coins, while nextClear passes false and plays
    /// only the animation, particles and sound.
    /// </summary>
    public void ClearCode()
    {
        StartCoroutine(clear(true));
    }
    public void nextClear()
    {
        StartCoroutine(clear(false));
    }
    IEnumerator clear(bool isShow)
    {
        Animator mAnimatior_ = GetComponent<Animator>();
        // All of the clear work, including Destroy, happens only when an Animator is attached.
        if (mAnimatior_)
        {
            mAnimatior_.Play(clearAnimation.name);

            float x = gameObject.transform.position.x;
            float y = gameObject.transform.position.y;
            // z = -2 places the effects in front of the block at its x/y position.
            Vector3 clearV = new Vector3(x, y, -2);
            ParticleSystem p = Instantiate(starEffectPrefab, clearV, Quaternion.identity).GetComponent<ParticleSystem>();

            // The particle system is stopped before its start color is set and then played again,
            // so the burst uses this block's color.
            p.Stop();
            p.startColor = GetColor();
            p.Play();

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playGetCoinAudio();
            if (isShow)
            {
                GameObject obj = Instantiate(scoreFlys, clearV, Quaternion.identity);
                // The popup is parented to the block, so the Destroy at the end removes it along
                // with the block.
                obj.transform.parent = this.transform;

                obj.GetComponent<scoreFlyColor>().setScoreType(getColorComponent.getColorInt(getColorComponent.getColor), codeScore);
            }

            // Waits the clear clip's full length so the animation can finish before the block is
            // destroyed.
            yield return new WaitForSeconds(clearAnimation.length);

            if (isShow)
            {
                if (getColorComponent.getColorTypeGroup == CodeColor.ColorTypeGroup.NORMAL)
                {
                    GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().cleanCoinCodeAddCoin();
                    // The coins field is overwritten with the spawned clone.
                    coins = Instantiate(coins, clearV, Quaternion.identity);
                }
            }
            Destroy(gameObject);
        }
    }

    //根据方块种类 获得粒子颜色
    Color GetColor()
    {
        Color theCloor = new Color();
        // Reads the cached ColorComponent field directly, so getColorComponent must have been
        // called first. A color group with no case here leaves the default Color with every
        // channel zero.
        switch (ColorComponent.getColorGroup)
        {
            case CodeColor.ColorGroup.BLUE:
                theCloor = new Color32(27, 172, 255, 255);
                break;
            case CodeColor.ColorGroup.RED:
                theCloor = new Color32(255, 81, 35, 255);
                break;
            case CodeColor.ColorGroup.GREEM:
                theCloor = new Color32(209, 255, 48, 255);
                break;
            case CodeColor.ColorGroup.PURPLE:
                theCloor = new Color32(255, 45, 243, 255);
                break;
            case CodeColor.ColorGroup.YELLOW:
                theCloor = new Color32(252, 195, 38, 255);
                break;
        }
        return theCloor;
    }
}
