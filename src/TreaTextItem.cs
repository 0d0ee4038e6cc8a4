/*
 * Shows one treasure icon with a count badge for the run-detail list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TreaTextItem : BaseUIItem
    {
        public Image CardImgae;
        public Text Num;

        private void Awake()
        {
        }

        public void C_ShowTreaItem(int id, int num)
        {
            // The icon is taken from the SpriteRenderer of a prefab loaded by id, e.g. id 5 loads
            // IconSprite/Treasure_5.
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + id).GetComponent<SpriteRenderer>().sprite;
            // A count of 1 or less hides the badge; a count of 3 shows it as 3.
            if (num > 1)
            {
                Num.gameObject.SetActive(true);
                Num.text = num.ToString();
            }
            else
                Num.gameObject.SetActive(false);
        }
    }
}
