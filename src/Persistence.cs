/*
 * Saves and restores game state in PlayerPrefs by calling SaveState or LoadState on the slot
 * machine, its feature game and the gamble, in that order. A stored "pP" of 10 marks a spin to
 * restart on load; the random values stored otherwise start at 11 and never match.
 */
using UnityEngine;

public static class Persistence
{
        static public bool lastSpinOnLoad = false;
        static public void SaveState(bool spinOnLoad = false)
        {
            // LoadState needs this key to be present before it restores anything.
            PlayerPrefs.SetInt("hX", UnityEngine.Random.Range(3, 8765));
            SlotMachine.instance.SaveState();
            SlotMachine.instance.GetFeatureGame().SaveState();
            Gamble.instance.SaveState();

            if (spinOnLoad)
                PlayerPrefs.SetInt("pP", 10);
            else
                PlayerPrefs.SetInt("pP", UnityEngine.Random.Range(11, 8765));

            PlayerPrefs.Save();
        }

        static public bool LoadState()
        {
            lastSpinOnLoad = false;

            if (!PlayerPrefs.HasKey("hX"))
                return false;

            // Both checks return before any component is touched, leaving the current state as it
            // is.
            if(PlayerPrefs.GetInt("em") == 0)
                return false;

            SlotMachine.instance.LoadState();
            SlotMachine.instance.GetFeatureGame().LoadState();
            Gamble.instance.LoadState();

            if (PlayerPrefs.GetInt("pP") == 10)
            {
                // The saved spin is started again and lastSpinOnLoad records that it happened.
                SlotMachine.instance.Spin();
                lastSpinOnLoad = true;
            }

            return true;
        }
}
