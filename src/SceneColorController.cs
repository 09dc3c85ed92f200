/*
 * Tints the shared grass and stone materials with the colors set for the chosen scenario. The
 * change applies to every renderer that uses these materials.
 */
using UnityEngine;

public class SceneColorController : MonoBehaviour {
	[SerializeField]
	private Material gras;
	
	[SerializeField]
	private Material stone;

    public Color stoneCol_Farm;
    public Color stoneCol_Western;
    public Color stoneCol_Pirate;

    public Color grasCol_Farm;
    public Color grasCol_Western;
    public Color grasCol_Pirate;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// scenario is compared to the int values of ScenarioController.Scenario; any other value
    /// leaves both colors unchanged.
    /// </summary>
    public void SetColorsForScenario(int scenario) {
        switch (scenario)
        {
            case (int)ScenarioController.Scenario.Farm:
                gras.color = grasCol_Farm;
                stone.color = stoneCol_Farm;
                break;
            case (int)ScenarioController.Scenario.Pirate:
                gras.color = grasCol_Pirate;
                stone.color = stoneCol_Pirate;
                break;
            case (int)ScenarioController.Scenario.Western:
                gras.color = grasCol_Western;
                stone.color = stoneCol_Western;
                break;
        }
    }
}
