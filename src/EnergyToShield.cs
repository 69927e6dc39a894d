/*
 * GetEnergy tops up the ship's shield percentage in Main.gui_shield from the charge in row 1 of
 * inventory column 107, when column 109 holds a shield item and at least 5 charge remains.
 */
using UnityEngine;

public class EnergyToShield : MonoBehaviour
{

    int power_aktual;
    public void GetEnergy()
    {
        int bat = Main_menu.PD.Inventory[0, 107];

        power_aktual = 0;
        if (bat != 0)
        {
            power_aktual = Main_menu.PD.Inventory[1, 107];
        }

        int shield = Main_menu.PD.Inventory[0, 109];

        if (shield != 0)
        {
            int shield_act = Main.gui_shield;
            int power_max = Main_menu.item[shield].consumable;

            // With consumable 200 and shield 40, the need is 120. Charge 150 leaves 30 and fills
            // the shield to 100, while charge 60 adds 100*60/200 = 30 for 70 and empties the
            // charge.
            int pwr_need = (power_max * (100 - shield_act) / 100);

            Debug.Log(power_aktual + " > " + power_max + " > " + shield_act + " need>" + pwr_need);

            if (pwr_need > 0 && power_aktual >= 5)
            {

                if (power_aktual >= pwr_need)
                {
                    power_aktual -= pwr_need;
                    shield_act = 100;
                }
                else
                {
                    shield_act +=  100 * power_aktual / power_max;
                    power_aktual = 0;
                }

                Main.gui_shield = (short)shield_act;
                Main_menu.PD.Inventory[1, 107] = power_aktual;

                Ship shipscript = Main.main_ship.GetComponent<Ship>();
                AnimShield shield2 = shipscript.ShieldObject.GetComponent<AnimShield>();
                shield2.aktivate = 1;
            }
        }

    }

}
