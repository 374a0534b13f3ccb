/*
 * Draws an integer as a row of digit sprites under this object, then animates and removes the
 * whole row. Each character picks a sprite by name and starts transparent. The group fades in at
 * scale 1.3, shrinks to 1 and fades out, and the finished sequence destroys this object together
 * with its digit children.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberEffect : MonoBehaviour {

    public GameObject prefab_EffectNumber;
    BBActionManager cp_actionManager;

    List<tk2dSprite> arrayOfNumberSprites = new List<tk2dSprite>();

    void Awake()
    {
        cp_actionManager = BBActionManager.shared();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowNumberEffect(int _number)
    {
        // Digits are 32 units apart, and the start offset depends on the character count: 123 has
        // three, placed at x -50, -18 and 14, while a single digit sits at -7.
        int gap = 32;
        string numberString = _number.ToString();
        char[] numberChArray = numberString.ToCharArray();

        Vector3 position = new Vector3();

        if (numberChArray.Length == 1)
        {
            position = new Vector3(-7f, 0f, 0f);
        }
        else if (numberChArray.Length == 2)
        {
            position = new Vector3(-25f, 0f, 0f);
        }
        else
        {
            position = new Vector3(-50f, 0f, 0f);
        }

        for (int i = 0; i < numberChArray.Length; ++i)
        {
            GameObject obj = Instantiate(prefab_EffectNumber) as GameObject;
            tk2dSprite t_sprite = obj.GetComponent<tk2dSprite>();
            t_sprite.transform.parent = gameObject.transform;
            t_sprite.transform.localPosition = new Vector3(position.x + gap * i, 0f, 0f);


            char t_ch = numberChArray[i];
            // A minus sign from a negative number matches no case, so that sprite keeps the
            // prefab's default image.
            switch (t_ch)
            {
                case '0' : t_sprite.SetSprite ("0_damage_text"); break;
                case '1' : t_sprite.SetSprite ("1_damage_text"); break;
                case '2' : t_sprite.SetSprite ("2_damage_text"); break;
                case '3' : t_sprite.SetSprite ("3_damage_text"); break;
                case '4' : t_sprite.SetSprite ("4_damage_text"); break;
                case '5' : t_sprite.SetSprite ("5_damage_text"); break;
                case '6' : t_sprite.SetSprite ("6_damage_text"); break;
                case '7' : t_sprite.SetSprite ("7_damage_text"); break;
                case '8' : t_sprite.SetSprite ("8_damage_text"); break;
                case '9' : t_sprite.SetSprite ("9_damage_text"); break;
                case '!' : t_sprite.SetSprite ("!_damage_text"); break;
                default : break;
            }

            arrayOfNumberSprites.Add(t_sprite);
            // Alpha 0 lets the fade that follows bring the row in; that fade targets alpha 1 over
            // NGUI and 2D Toolkit graphics.
            t_sprite.color = new Color(1f, 1f, 1f, 0f);
        }

        gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);

        BBActionForTime action_fadeTo = cp_actionManager.BBAction_FadeTo(gameObject, 0.2f, 0f, 1f, BBActionManager.BBActionGraphicType.NGUIAnd2DToolKit);
        action_fadeTo.RunAction();

        BBActionForTime action_scaleTo = cp_actionManager.BBAction_ScaleTo(gameObject, 0.2f, 0f, new Vector3(1f, 1f, 1f));

        BBActionForTime action_fadeTo2 = cp_actionManager.BBAction_FadeTo(gameObject, 0.2f, 0.7f, 0f, BBActionManager.BBActionGraphicType.NGUIAnd2DToolKit);

        // The shrink to scale 1 and the fade to 0 run in sequence, and destroying gameObject on
        // completion also removes every digit sprite parented to it.
        BBActionSequence seq = cp_actionManager.BBAction_Sequence(action_scaleTo, action_fadeTo2);
        seq.completeCallback += () =>
        {
            Destroy(gameObject);
        };
        seq.RunAction();
    }
}
