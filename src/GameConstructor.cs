using UnityEngine;

namespace CyneVik.GameConstructor
{
    /// <summary>
    /// The game's data, on a prefab in Resources: the player's car prefabs, the tires, the car
    /// colours, and the base prices that each car's priceFactor scales.
    /// </summary>
    public class GameConstructor : MonoBehaviour
    {
        public GameObject[] playerCars;
        public Tire[] tires;
        public Color[] carColors;

        // Base prices: one a car, one a part type, one a tire, and one for any colour.
        public int[] carPrices;
        public int[] partPrices;
        public int[] wheelPrices;
        public int colorPrice;

        public int GetCarPrice(int index, float factor)
        {
            return (int)(carPrices[index] * factor);
        }

        public int GetCarPartPrice(CarCustomizationPartTypes type, float factor)
        {
            return (int)(partPrices[(int)type] * factor);
        }

        public int GetWheelPrice(int index, float factor)
        {
            return (int)(wheelPrices[index] * factor);
        }

        public int GetColorPrice(float factor)
        {
            return (int)(colorPrice * factor);
        }
    }

    /// <summary>
    /// One tire of the wheel shop. Its index is the wheel set's index on every car.
    /// </summary>
    [System.Serializable]
    public class Tire
    {
        public Sprite icon;

        public Sprite GetIcon()
        {
            return icon;
        }
    }
}
