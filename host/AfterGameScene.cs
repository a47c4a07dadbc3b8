using UnityEngine;

public static partial class Scenes
{
    public static void AfterGame()
    {
        GameObject after = Make("AfterGame");
        GameObject[] chadleya = { Picture("ChadleyaLost", after, false).gameObject, Picture("ChadleyaWon", after, false).gameObject };
        GameObject[] monjeya = { Picture("MonjeyaLost", after, false).gameObject, Picture("MonjeyaWon", after, false).gameObject };
        Add<AfterManager>(after, "Chadleya", chadleya, "ChadleyaAnim", System.Array.ConvertAll(chadleya, d => Add<Animator>(d)),
            "Monjeya", monjeya, "MonjeyaAnim", System.Array.ConvertAll(monjeya, d => Add<Animator>(d)), "score", Label("Score", after));
    }
}
