/*
 * Lights gear markers on a nitro gauge. For each car gear, a gear whose nitroMultiplier equals
 * nitroScore has its number and divider animations played and shown, and any other gear has them
 * stopped and hidden. Gear 6 uses the number from GetNitroNumber with divider 5, gears below 6 use
 * the number and divider at their own index, and higher gears are skipped. After the loop, index 0
 * is played only when nitroScore is exactly 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GearAnimationController : MonoBehaviour {


    public void Animation(List<CarGear> carGears, float nitroScore, NitroDevidersSeter nitroDevider)
    {
        DividerAnimData deviderGear = default(DividerAnimData);

        GearNumberAnimData numGear = nitroDevider.GetNitroNumber();
        GearNumberAnimData numGear1;

        for (int i = 0; i < carGears.Count; i++)
        {
            CarGear currentGear = carGears[i];

            // Exact float comparison. A matching gear only starts animations that are not already
            // playing, so repeated calls do not restart them.
            if (currentGear.nitroMultiplier == nitroScore)
            {
                // Read before the gear check, so gearNumbers needs an entry at every matching gear
                // index, 6 included.
                numGear1 = nitroDevider.gearNumbers[currentGear.gear];

                if (currentGear.gear == 6)
                {
                    if (!numGear.animation.isPlaying)
                    {
                        NitroAnimationPlay(numGear);
                        deviderGear = nitroDevider.gearDividers[5];
                        DividerAnimationPlay(deviderGear);
                    }
                }

                if (currentGear.gear < 6)
                {
                    if (!numGear1.animation.isPlaying)
                    {
                        deviderGear = nitroDevider.gearDividers[currentGear.gear];
                        DividerAnimationPlay(deviderGear);
                        NitroAnimationPlay(numGear1);
                    }
                }

            }
            else
            {
                if (currentGear.gear == 6)
                {
                    NitroAnimationStop(numGear);
                    deviderGear = nitroDevider.gearDividers[5];
                    DividerAnimationStop(deviderGear);
                }

                if (currentGear.gear < 6)
                {
                    deviderGear = nitroDevider.gearDividers[currentGear.gear];
                    DividerAnimationStop(deviderGear);
                    numGear1 = nitroDevider.gearNumbers[currentGear.gear];
                    NitroAnimationStop(numGear1);
                }
            }
        }
        // Index 0 is decided after the loop, so any gear 0 state set inside the loop is overridden
        // by nitroScore alone.
        NitroScoreOne(nitroScore, out deviderGear, nitroDevider, out numGear1);
    }


    void NitroScoreOne(float nitroScore, out DividerAnimData deviderGear, NitroDevidersSeter nitroDevider, out GearNumberAnimData numGear1)
    {
        if (nitroScore == 1)
        {
            deviderGear = nitroDevider.gearDividers[0];
            DividerAnimationPlay(deviderGear);
            numGear1 = nitroDevider.gearNumbers[0];
            NitroAnimationPlay(numGear1);
        }
        else
        {
            deviderGear = nitroDevider.gearDividers[0];
            DividerAnimationStop(deviderGear);
            numGear1 = nitroDevider.gearNumbers[0];
            NitroAnimationStop(numGear1);
        }
    }

    void DividerAnimationPlay(DividerAnimData deviderGear)
    {
        deviderGear.animation.Play();
        deviderGear.Show();
    }

    void DividerAnimationStop(DividerAnimData deviderGear)
    {
        deviderGear.animation.Stop();
        deviderGear.Hide();
    }

    void NitroAnimationPlay(GearNumberAnimData nitroAnim)
    {
        nitroAnim.animation.Play();
        nitroAnim.Show();
    }

    void NitroAnimationStop(GearNumberAnimData nitroAnim)
    {
        nitroAnim.animation.Stop();
        nitroAnim.Hide();
    }
}
