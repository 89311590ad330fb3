/*
 * Shows a score of up to three digits as coloured digit sprites on three child renderers, then
 * starts the movement on the scoreFly component of the same object. Awake finds the renderers and
 * copies the inspector-filled Sprites array into ColorDic. setScoreType maps an integer colour
 * type to one of five private setters. Each setter splits the score into hundreds, tens and ones,
 * sets the matching sprite for each slot and hides any slot whose digit is -1 or above 9. Awake
 * must have run before setScoreType, because the renderers and the dictionary are only filled
 * there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class scoreFlyColor : MonoBehaviour
{
    /// <summary>
    /// Inspector-filled pairs of enum key and sprite. Awake copies them into ColorDic once, so
    /// changing this array after Awake does not change later lookups.
    /// </summary>
    public ColorSprite[] Sprites;
    /// <summary>
    /// Lookup from colour-and-digit key to sprite, built in Awake. If a setter asks for a key that
    /// Sprites did not supply, the Dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public  Dictionary<ScoreColorType, Sprite> ColorDic;

    /// <summary>
    /// Renderers for the hundreds, tens and ones slots, found by child name in Awake and shared by
    /// all five colour setters and OnDestroy.
    /// </summary>
    private SpriteRenderer hunScore;
    private SpriteRenderer tenScore;
    private SpriteRenderer oneScore;



    void Awake()
    {
        // transform.Find searches direct children by name. If hunScore, tenScore or oneScore is
        // missing, Find returns null and GetComponent throws, so the object needs children with
        // exactly these names.
        hunScore = transform.Find("hunScore").GetComponent<SpriteRenderer>();
        tenScore = transform.Find("tenScore").GetComponent<SpriteRenderer>();
        oneScore = transform.Find("oneScore").GetComponent<SpriteRenderer>();
        // Rebuilt from scratch on each Awake, so it holds only what the Sprites array provides.
        ColorDic = new Dictionary<ScoreColorType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // When two entries share a colorType, the first sprite wins and later ones are
            // skipped, which keeps Add from throwing ArgumentException.
            if (!ColorDic.ContainsKey(Sprites[i].colorType))
            {
                ColorDic.Add(Sprites[i].colorType,Sprites[i].colorsprite);
            }
        }
    }



    /// <summary>
    /// Red digits. Splits score into a (hundreds), b (tens) and c (ones), with -1 marking a slot
    /// that has no digit. It then sets each renderer from ColorDic and starts the scoreFly
    /// movement. setScoreType calls this for colour types 9, 10 and 11.
    /// </summary>
    private void setRedSprite(int score )
    {
        int a = -1;
        int b = -1;
        int c = -1;
        // Below 10, only the ones slot gets a digit. For example, 7 gives a=-1, b=-1, c=7, so tens
        // and hundreds are hidden. A negative score also lands here with a negative c, so the ones
        // slot is hidden as well.
        if (score < 10)
        {
            a = -1;
            b = -1;
            // c takes the score unchanged, which for 0 to 9 is already a single digit.
            c = score;
        }else if (score >= 10 && score <= 99)
        {
            a = -1;
            // Two-digit case: 42 gives b=4 and c=2, with a left at -1 so the hundreds slot is
            // hidden.
            b = score/10;
            c = score % 10;
        }
        else
        {
            // From 100 up, t drops the ones digit: 305 gives t=30, c=5, b=0, a=3. Above 999 a
            // grows past 9; for example 1234 gives a=12, so the hundreds slot is hidden and only 3
            // and 4 show.
            int t = score / 10;
            c = score % 10;
            b = t % 10;
            a = t / 10;
        }

        // Any value outside 0 to 9 reaches default and deactivates that slot. No method in this
        // class calls SetActive(true), so a slot hidden once stays hidden for later calls on the
        // same object.
        switch (c)
        {
            case 0:
                // Each case reads its key through the Dictionary indexer, so every RED_SCORE key
                // that can be reached must be present in Sprites.
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_0];
                break;
            case 1:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_1];
                break;
            case 2:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_2];
                break;
            case 3:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_3];
                break;
            case 4:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_4];
                break;
            case 5:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_5];
                break;
            case 6:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_6];
                break;
            case 7:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_7];
                break;
            case 8:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_8];
                break;
            case 9:
                oneScore.sprite = ColorDic[ScoreColorType.RED_SCORE_9];
                break;
            default:
                oneScore.gameObject.SetActive(false);
                break;
        }

        // Tens slot. b is -1 for scores under 10, which hides the slot, and 0 for values like 305,
        // which still draws a zero sprite.
        switch (b)
        {
            case 0:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_0];
                break;
            case 1:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_1];
                break;
            case 2:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_2];
                break;
            case 3:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_3];
                break;
            case 4:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_4];
                break;
            case 5:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_5];
                break;
            case 6:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_6];
                break;
            case 7:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_7];
                break;
            case 8:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_8];
                break;
            case 9:
                tenScore.sprite = ColorDic[ScoreColorType.RED_SCORE_9];
                break;
            default:
                tenScore.gameObject.SetActive(false);
                break;
        }
        // Hundreds slot. a is -1 for scores under 100 and above 9 for scores of 1000 or more, and
        // both cases hide the slot.
        switch (a)
        {
            case 0:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_0];
                break;
            case 1:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_1];
                break;
            case 2:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_2];
                break;
            case 3:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_3];
                break;
            case 4:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_4];
                break;
            case 5:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_5];
                break;
            case 6:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_6];
                break;
            case 7:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_7];
                break;
            case 8:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_8];
                break;
            case 9:
                hunScore.sprite = ColorDic[ScoreColorType.RED_SCORE_9];
                break;
            default:
                hunScore.gameObject.SetActive(false);
                break;
        }

        // Called only after all three slots are set, so the movement begins with the final digits.
        // GetComponent returns null when the object has no scoreFly component, and this call then
        // throws.
        GetComponent<scoreFly>().startMove();
    }



    /// <summary>
    /// 蓝色
    /// </summary>
    /// <param name="score"></param>
    private void setBlueSprite(int score)
    {
        // Same split as setRedSprite but reads BLUE_SCORE keys. setScoreType calls it for colour
        // types 1, 2 and 15.
        int a = -1;
        int b = -1;
        int c = -1;
        // Example: 9 leaves a and b at -1, so only the ones renderer changes, to BLUE_SCORE_9.
        if (score < 10)
        {
            a = -1;
            b = -1;
            c = score;
        }
        else if (score >= 10 && score <= 99)
        {
            a = -1;
            // 10 gives b=1 and c=0, so the tens slot shows blue 1 and the ones slot shows blue 0.
            b = score / 10;
            c = score % 10;
        }
        else
        {
            // 250 gives t=25, c=0, b=5, a=2, so all three slots show blue digits.
            int t = score / 10;
            c = score % 10;
            b = t % 10;
            a = t / 10;
        }

        // For a score of 0 or more, c always ends in 0 to 9, so the ones slot is hidden only for
        // negative input.
        switch (c)
        {
            case 0:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_0];
                break;
            case 1:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_1];
                break;
            case 2:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_2];
                break;
            case 3:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_3];
                break;
            case 4:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_4];
                break;
            case 5:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_5];
                break;
            case 6:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_6];
                break;
            case 7:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_7];
                break;
            case 8:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_8];
                break;
            case 9:
                oneScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_9];
                break;
            default:
                oneScore.gameObject.SetActive(false);
                break;
        }

        // b is either -1 or a value from 0 to 9, because it comes from a two-digit score divided
        // by 10 or from t % 10.
        switch (b)
        {
            case 0:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_0];
                break;
            case 1:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_1];
                break;
            case 2:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_2];
                break;
            case 3:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_3];
                break;
            case 4:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_4];
                break;
            case 5:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_5];
                break;
            case 6:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_6];
                break;
            case 7:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_7];
                break;
            case 8:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_8];
                break;
            case 9:
                tenScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_9];
                break;
            default:
                tenScore.gameObject.SetActive(false);
                break;
        }
        // The hundreds slot is hidden for scores under 100 and for 1000 or more, because a then
        // falls outside 0 to 9.
        switch (a)
        {
            case 0:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_0];
                break;
            case 1:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_1];
                break;
            case 2:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_2];
                break;
            case 3:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_3];
                break;
            case 4:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_4];
                break;
            case 5:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_5];
                break;
            case 6:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_6];
                break;
            case 7:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_7];
                break;
            case 8:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_8];
                break;
            case 9:
                hunScore.sprite = ColorDic[ScoreColorType.BLUE_SCORE_9];
                break;
            default:
                hunScore.gameObject.SetActive(false);
                break;
        }
        // The movement starts even when some slots were hidden, so a one-digit score moves with
        // only its ones slot shown.
        GetComponent<scoreFly>().startMove();
    }


    /// <summary>
    /// Purple digits. setScoreType calls this for colour types 6, 7 and 8, and only the
    /// PURPLE_SCORE keys differ from the other setters.
    /// </summary>
    private void setPurpleSprite(int score)
    {
        int a = -1;
        int b = -1;
        int c = -1;
        // 0 counts as one digit: c=0 draws a purple zero, and the tens and hundreds slots are
        // hidden.
        if (score < 10)
        {
            a = -1;
            b = -1;
            c = score;
        }
        else if (score >= 10 && score <= 99)
        {
            a = -1;
            // 99 gives b=9 and c=9, the largest value that keeps the hundreds slot hidden.
            b = score / 10;
            c = score % 10;
        }
        else
        {
            // 100 gives t=10, c=0, b=0, a=1, so it draws 1, 0, 0, with zero sprites in both lower
            // slots.
            int t = score / 10;
            c = score % 10;
            b = t % 10;
            a = t / 10;
        }

        // The ones slot is updated first, then tens, then hundreds; the order matters only in that
        // all three finish before startMove.
        switch (c)
        {
            case 0:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_0];
                break;
            case 1:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_1];
                break;
            case 2:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_2];
                break;
            case 3:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_3];
                break;
            case 4:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_4];
                break;
            case 5:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_5];
                break;
            case 6:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_6];
                break;
            case 7:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_7];
                break;
            case 8:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_8];
                break;
            case 9:
                oneScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_9];
                break;
            default:
                oneScore.gameObject.SetActive(false);
                break;
        }

        // For 100 to 999, b can be 0 here, and a zero sprite is drawn rather than the slot being
        // hidden.
        switch (b)
        {
            case 0:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_0];
                break;
            case 1:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_1];
                break;
            case 2:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_2];
                break;
            case 3:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_3];
                break;
            case 4:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_4];
                break;
            case 5:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_5];
                break;
            case 6:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_6];
                break;
            case 7:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_7];
                break;
            case 8:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_8];
                break;
            case 9:
                tenScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_9];
                break;
            default:
                tenScore.gameObject.SetActive(false);
                break;
        }
        // a comes from t / 10 with no upper limit, so it is the only digit that can exceed 9 and
        // be hidden for a large score.
        switch (a)
        {
            case 0:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_0];
                break;
            case 1:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_1];
                break;
            case 2:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_2];
                break;
            case 3:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_3];
                break;
            case 4:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_4];
                break;
            case 5:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_5];
                break;
            case 6:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_6];
                break;
            case 7:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_7];
                break;
            case 8:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_8];
                break;
            case 9:
                hunScore.sprite = ColorDic[ScoreColorType.PURPLE_SCORE_9];
                break;
            default:
                hunScore.gameObject.SetActive(false);
                break;
        }
        // Same as the other setters: the movement starts only after every slot has its sprite or
        // has been hidden.
        GetComponent<scoreFly>().startMove();
    }

    /// <summary>
    /// Yellow digits for colour types 12, 13 and 14. It uses the same rule: any slot left at -1 is
    /// deactivated instead of drawn.
    /// </summary>
    private void setYellowSprite(int score)
    {
        int a = -1;
        int b = -1;
        int c = -1;
        // Example: 3 gives only YELLOW_SCORE_3 on the ones renderer.
        if (score < 10)
        {
            a = -1;
            b = -1;
            c = score;
        }
        else if (score >= 10 && score <= 99)
        {
            a = -1;
            b = score / 10;
            c = score % 10;
        }
        else
        {
            // 999 gives t=99, c=9, b=9, a=9, the largest score with all three slots drawn.
            int t = score / 10;
            c = score % 10;
            b = t % 10;
            a = t / 10;
        }

        // The ten cases must line up with the ten YELLOW_SCORE members, 0 to 9, that ColorDic was
        // filled with.
        switch (c)
        {
            case 0:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_0];
                break;
            case 1:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_1];
                break;
            case 2:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_2];
                break;
            case 3:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_3];
                break;
            case 4:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_4];
                break;
            case 5:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_5];
                break;
            case 6:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_6];
                break;
            case 7:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_7];
                break;
            case 8:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_8];
                break;
            case 9:
                oneScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_9];
                break;
            default:
                oneScore.gameObject.SetActive(false);
                break;
        }

        // 56 reaches here with b=5, so the tens slot gets YELLOW_SCORE_5.
        switch (b)
        {
            case 0:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_0];
                break;
            case 1:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_1];
                break;
            case 2:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_2];
                break;
            case 3:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_3];
                break;
            case 4:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_4];
                break;
            case 5:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_5];
                break;
            case 6:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_6];
                break;
            case 7:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_7];
                break;
            case 8:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_8];
                break;
            case 9:
                tenScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_9];
                break;
            default:
                tenScore.gameObject.SetActive(false);
                break;
        }
        // 999 sets YELLOW_SCORE_9 here; 1000 gives a=10 and hides this slot.
        switch (a)
        {
            case 0:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_0];
                break;
            case 1:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_1];
                break;
            case 2:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_2];
                break;
            case 3:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_3];
                break;
            case 4:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_4];
                break;
            case 5:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_5];
                break;
            case 6:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_6];
                break;
            case 7:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_7];
                break;
            case 8:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_8];
                break;
            case 9:
                hunScore.sprite = ColorDic[ScoreColorType.YELLOW_SCORE_9];
                break;
            default:
                hunScore.gameObject.SetActive(false);
                break;
        }
        // Requires a scoreFly component on this object, as in the other setters.
        GetComponent<scoreFly>().startMove();
    }

    /// <summary>
    /// Green digits for colour types 3, 4 and 5, with the same split and hiding rules as the other
    /// four setters.
    /// </summary>
    private void setGreenSprite(int score)
    {
        int a = -1;
        int b = -1;
        int c = -1;
        // 4 draws only GREEN_SCORE_4 in the ones slot.
        if (score < 10)
        {
            a = -1;
            b = -1;
            c = score;
        }
        else if (score >= 10 && score <= 99)
        {
            a = -1;
            b = score / 10;
            c = score % 10;
        }
        else
        {
            // 512 gives t=51, c=2, b=1, a=5.
            int t = score / 10;
            c = score % 10;
            b = t % 10;
            a = t / 10;
        }

        // Ones slot: c is 0 to 9 for any score of 0 or more.
        switch (c)
        {
            case 0:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_0];
                break;
            case 1:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_1];
                break;
            case 2:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_2];
                break;
            case 3:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_3];
                break;
            case 4:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_4];
                break;
            case 5:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_5];
                break;
            case 6:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_6];
                break;
            case 7:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_7];
                break;
            case 8:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_8];
                break;
            case 9:
                oneScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_9];
                break;
            default:
                oneScore.gameObject.SetActive(false);
                break;
        }

        // Tens slot: -1 hides it for one-digit scores.
        switch (b)
        {
            case 0:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_0];
                break;
            case 1:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_1];
                break;
            case 2:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_2];
                break;
            case 3:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_3];
                break;
            case 4:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_4];
                break;
            case 5:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_5];
                break;
            case 6:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_6];
                break;
            case 7:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_7];
                break;
            case 8:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_8];
                break;
            case 9:
                tenScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_9];
                break;
            default:
                tenScore.gameObject.SetActive(false);
                break;
        }
        // Hundreds slot: drawn only for scores from 100 to 999.
        switch (a)
        {
            case 0:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_0];
                break;
            case 1:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_1];
                break;
            case 2:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_2];
                break;
            case 3:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_3];
                break;
            case 4:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_4];
                break;
            case 5:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_5];
                break;
            case 6:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_6];
                break;
            case 7:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_7];
                break;
            case 8:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_8];
                break;
            case 9:
                hunScore.sprite = ColorDic[ScoreColorType.GREEN_SCORE_9];
                break;
            default:
                hunScore.gameObject.SetActive(false);
                break;
        }
        // Movement starts last, after the green sprites are in place.
        GetComponent<scoreFly>().startMove();
    }


    /// <summary>
    /// 外部调用显示效果
    /// </summary>
    /// <param name="score"></param>
    public void setScoreType(int colorType,int score)
    {
        // Colour types map in groups of three: 1, 2 and 15 to blue; 3 to 5 to green; 6 to 8 to
        // purple; 9 to 11 to red; 12 to 14 to yellow. Each of these cases returns right after its
        // setter.
        switch (colorType)
        {
            case 1:
            case 2:
            case 15:
                setBlueSprite(score);
                return;
            case 3:
            case 4:
            case 5:
                setGreenSprite(score);
                return;
            case 6:
            case 7:
            case 8:
                setPurpleSprite(score);
                return;
            case 9:
            case 10:
            case 11:
                setRedSprite(score);
                return;
            case 12:
            case 13:
            case 14:
                setYellowSprite(score);
                return;
            default:
                // Any other type, including 0 or negatives, hides all three slots and does not
                // start the scoreFly movement.
                hunScore.gameObject.SetActive(false);
                tenScore.gameObject.SetActive(false);
                oneScore.gameObject.SetActive(false);
                break;
        }
    }



    /// <summary>
    /// Deactivates the three child digit objects when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        hunScore.gameObject.SetActive(false);
        tenScore.gameObject.SetActive(false);
        oneScore.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pairs one enum key with one sprite so that the Sprites array can set up the mapping in the
    /// inspector.
    /// </summary>
    [Serializable]
    public struct ColorSprite
    {
        public ScoreColorType colorType;
        public Sprite colorsprite;
    }

    /// <summary>
    /// Fifty keys, ten per colour in digit order 0 to 9. Unity stores serialized enum fields by
    /// their integer value, so inserting or reordering members would shift the sprites already
    /// assigned in Sprites.
    /// </summary>
    public enum ScoreColorType
    {
        RED_SCORE_0,
        RED_SCORE_1,
        RED_SCORE_2,
        RED_SCORE_3,
        RED_SCORE_4,
        RED_SCORE_5,
        RED_SCORE_6,
        RED_SCORE_7,
        RED_SCORE_8,
        RED_SCORE_9,

        /// <summary>
        /// Blue keys start at integer value 10, right after the ten red ones.
        /// </summary>
        BLUE_SCORE_0,
        BLUE_SCORE_1,
        BLUE_SCORE_2,
        BLUE_SCORE_3,
        BLUE_SCORE_4,
        BLUE_SCORE_5,
        BLUE_SCORE_6,
        BLUE_SCORE_7,
        BLUE_SCORE_8,
        BLUE_SCORE_9,

        PURPLE_SCORE_0,
        PURPLE_SCORE_1,
        PURPLE_SCORE_2,
        PURPLE_SCORE_3,
        PURPLE_SCORE_4,
        PURPLE_SCORE_5,
        PURPLE_SCORE_6,
        PURPLE_SCORE_7,
        PURPLE_SCORE_8,
        PURPLE_SCORE_9,

        YELLOW_SCORE_0,
        YELLOW_SCORE_1,
        YELLOW_SCORE_2,
        YELLOW_SCORE_3,
        YELLOW_SCORE_4,
        YELLOW_SCORE_5,
        YELLOW_SCORE_6,
        YELLOW_SCORE_7,
        YELLOW_SCORE_8,
        YELLOW_SCORE_9,

        /// <summary>
        /// Green takes the last ten values, 40 to 49.
        /// </summary>
        GREEN_SCORE_0,
        GREEN_SCORE_1,
        GREEN_SCORE_2,
        GREEN_SCORE_3,
        GREEN_SCORE_4,
        GREEN_SCORE_5,
        GREEN_SCORE_6,
        GREEN_SCORE_7,
        GREEN_SCORE_8,
        GREEN_SCORE_9,
    }
}
