/*
 * Stores a tile's ColorType and shows the matching sprite. getColorGroup and getColorTypeGroup
 * derive the colour and the coin, pack or star kind from that one value. Awake turns the
 * ColorSprites array into the dictionary that setSprite reads, so setSprite works only after
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tile's colour and kind. The integer codes are the ones GameLevel.setDifficultyGrid places and
/// scoreFlyColor.setScoreType reads; getColorInt and getColorIntToType are each other's inverse
/// over 1 to 15, so a saved board comes back with the same tiles.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class CodeColor : MonoBehaviour
{
    public enum ColorGroup
    {
        BLUE,
        RED,
        GREEM,
        PURPLE,
        YELLOW
    }

    public enum ColorTypeGroup
    {
        NORMAL,
        COIN,
        STAR,
        PACK
    }

    //方块颜色 数值即存档里的颜色编码
    public enum ColorType
    {
        /// <summary>
        /// getColorIntToType casts stored codes straight back, so renumbering these values changes
        /// what codes already stored mean.
        /// </summary>
        BLUE_PACK = 1,
        BLUE_STAR = 2,
        GREEN_COIN = 3,
        GREEN_PACK = 4,
        GREEN_STAR = 5,
        PURPLE_COIN = 6,
        PURPLE_PACK = 7,
        PURPLE_STAR = 8,
        RED_COIN = 9,
        RED_PACK = 10,
        RED_STAR = 11,
        YELLOW_COIN = 12,
        YELLOW_PACK = 13,
        YELLOW_STAR = 14,
        BLUE_COIN = 15
    }

    [System.Serializable]
    public struct ColorSprite
    {
        public ColorType color;
        public Sprite sprite;
    }

    //每种颜色对应的图片
    public ColorSprite[] ColorSprites;

    private Dictionary<ColorType, Sprite> colorSpriteDict;

    private SpriteRenderer sprite;

    /// <summary>
    /// The field starts at 0, which is no named value. Until setSprite runs, getColorGroup gives
    /// YELLOW and getColorTypeGroup gives STAR.
    /// </summary>
    private ColorType color;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        colorSpriteDict = new Dictionary<ColorType, Sprite>();
        for (int i = 0; i < ColorSprites.Length; i++)
        {
            // With duplicate entries for one colour, the first sprite wins.
            if (!colorSpriteDict.ContainsKey(ColorSprites[i].color))
            {
                colorSpriteDict.Add(ColorSprites[i].color, ColorSprites[i].sprite);
            }
        }
    }

    public ColorType getColor
    {
        get
        {
            return color;
        }
    }

    public ColorGroup getColorGroup
    {
        get
        {
            switch (color)
            {
                case ColorType.BLUE_COIN:
                case ColorType.BLUE_PACK:
                case ColorType.BLUE_STAR:
                    return ColorGroup.BLUE;
                case ColorType.GREEN_COIN:
                case ColorType.GREEN_PACK:
                case ColorType.GREEN_STAR:
                    return ColorGroup.GREEM;
                case ColorType.PURPLE_COIN:
                case ColorType.PURPLE_PACK:
                case ColorType.PURPLE_STAR:
                    return ColorGroup.PURPLE;
                case ColorType.RED_COIN:
                case ColorType.RED_PACK:
                case ColorType.RED_STAR:
                    return ColorGroup.RED;
                // YELLOW_COIN, YELLOW_PACK, YELLOW_STAR and any unnamed value end here.
                default:
                    return ColorGroup.YELLOW;
            }
        }
    }

    public ColorTypeGroup getColorTypeGroup
    {
        get
        {
            switch (color)
            {
                case ColorType.BLUE_COIN:
                case ColorType.GREEN_COIN:
                case ColorType.PURPLE_COIN:
                case ColorType.RED_COIN:
                case ColorType.YELLOW_COIN:
                    return ColorTypeGroup.COIN;
                case ColorType.BLUE_PACK:
                case ColorType.GREEN_PACK:
                case ColorType.PURPLE_PACK:
                case ColorType.RED_PACK:
                case ColorType.YELLOW_PACK:
                    return ColorTypeGroup.PACK;
                // All star types and any unnamed value end here; NORMAL is never returned.
                default:
                    return ColorTypeGroup.STAR;
            }
        }
    }

    public int getColorInt(ColorType type)
    {
        return (int)type;
    }

    public ColorType getColorIntToType(int code)
    {
        // There is no range check: 0 or 16 give unnamed values, and setSprite then throws
        // KeyNotFoundException for them.
        return (ColorType)code;
    }

    public void setSprite(ColorType type)
    {
        color = type;
        // A missing entry throws KeyNotFoundException, and by then color already holds the new
        // type.
        sprite.sprite = colorSpriteDict[type];
    }

    //随机颜色的星星方块
    public void setRangeSpriteStar()
    {
        ColorType[] stars = { ColorType.BLUE_STAR, ColorType.GREEN_STAR, ColorType.PURPLE_STAR, ColorType.RED_STAR, ColorType.YELLOW_STAR };
        // The integer Random.Range excludes its upper bound, so the index is 0 to 4 and each of
        // the five stars can be picked.
        setSprite(stars[Random.Range(0, stars.Length)]);
    }
}
