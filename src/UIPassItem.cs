/*
 * A level entry binds its click handler on creation. SetPassUI writes passId into the Num child's
 * Text and shows the Lock child when state is negative. A click on an unlocked entry stores passId
 * as the current level, then calls EneryPauseAction when EneryEnough reports true, otherwise
 * EnergyPackageShow.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UGUI
{
    /// <summary>
    /// One level on the level-select map; a click on an unlocked level starts it.
    /// </summary>
    public class UIPassItem : UIButton
    {
        public int passId;
        /// <summary>Negative when locked.</summary>
        public int state;

        protected override void OnCreate()
        {
            base.OnCreate();
            OnBindEventClick(OnPassClick);
        }

        public void SetPassUI()
        {
            Transform num = transform.Find("Num");
            if (num != null) num.GetComponent<Text>().text = passId.ToString();
            Transform lockImg = transform.Find("Lock");
            if (lockImg != null) lockImg.gameObject.SetActive(state < 0);
        }

        public void SetPosition(Vector3 pos)
        {
            transform.localPosition = pos;
        }

        private void OnPassClick(GameObject go)
        {
            // Locked entries ignore the click entirely, so no level id is recorded.
            if (state < 0)
            {
                return;
            }
            DataCenter.Instance.PassData.curGamePass = passId;
            if (EnergyManager.Instance.EneryEnough())
            {
                EnergyManager.Instance.EneryPauseAction();
            }
            else
            {
                EnergyManager.Instance.EnergyPackageShow();
            }
        }
    }
}
