/*
 * Fades the controls hint image out as the player walks away from the origin during level 1, and
 * hides it at once when DeactivateControlsIntro is called.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class ControlOpacity : MonoBehaviour
{
    public Image controlsImage;
    public Color Icolor;
    public Color Invis;
    public static bool Show;
    private PlayerFunctions functions;
    private GameStages stages;

    private int DistRadius = 3;

    private void Awake()
    {
        functions = GameObject.FindGameObjectWithTag("PlayerFunctionsTag").GetComponent<PlayerFunctions>();
        stages =
 GameObject.FindGameObjectWithTag("GameStagesTag").GetComponent<GameStages>();
    }

    void Update()
    {
        if (GameStages.levelNum < 2)
        {
        // Alpha falls in a straight line with distance over a 3-unit radius: distance 0 gives 1,
        // distance 1.5 gives 0.5, and distance 3 gives 0.
        Icolor.a = (DistRadius - functions.playerDistanceFromCenter()) / DistRadius;
        controlsImage.color = Icolor;
        } 

    }
    
    public void DeactivateControlsIntro() {
        controlsImage.color = Invis;
    }
        
}
