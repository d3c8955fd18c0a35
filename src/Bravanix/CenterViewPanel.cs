/*
 * Makes the car shown at the centre of a CenterView the selected car, but only if its name is
 * among the cars saved for the player.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Bravanix
{
    public class CenterViewPanel : MonoBehaviour {

        public int initPageIndex;
        
        public void OnSelectItem(CenterView _centerView)
        {
            bool isCanCheck = false;
            string str = PlayerPrefs.GetString("playerCar");
            // The saved value is a dash-separated list of car names. For example, with "a-b"
            // saved, an item named b matches and is selected.
            string[] strArray = str.Split('-');
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i]==_centerView.CenterItem.name)
                {
                    isCanCheck = true;
                }
            }

            if (isCanCheck)
            {
                GameSceneManager.GetInstance().SelectCar= _centerView.CenterItem.name;
            }
            

        }

    }
}
