/*
 * Mirrors a health value onto a slider; setting the maximum also fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health_Bar : MonoBehaviour
{
    public Slider slider;

    public void Set_Max_Hp(int hp)
    {
        slider.maxValue = hp;
        slider.value = hp;
    }

    public void Set_Hp (int hp)
    {
        slider.value = hp;
    }
}
