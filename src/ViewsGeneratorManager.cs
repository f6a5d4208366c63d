/*
 * Moves this object along a spline with a SplineController and drives the ViewsGenerator
 * components on its children. Generation is stopped at Start. Starting it again copies the player
 * controller's speed so the generators keep pace with the player, and stopping it sets the speed
 * to zero. InitGeneratePosition fills in scenery ahead of time by jumping the controller along the
 * spline.
 */
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

public class ViewsGeneratorManager : MonoBehaviour
{
    private SplineController splineController;
    /// <summary>
    /// This calls GetComponentsInChildren on every access, so children added later are included.
    /// </summary>
    public ViewsGenerator[] ViewGenerators { get { return GetComponentsInChildren<ViewsGenerator>(); } }


    private void Awake()
    {
        splineController = GetComponent<SplineController>();
    }
    private void Start()
    {
        StopGenerateViews();
    }

    public void InitGeneratePosition(float initPosition,float endPosition,int step,float delay,System.Action completed=null)
    {
        // Example: from 0 to 100 in 5 steps gives positions 0, 20, 40, 60 and 80; endPosition
        // itself is never used.
        var interval = (endPosition - initPosition) / step;
        for (int j = 0; j < step; j++)
        {
            splineController.AbsolutePosition = initPosition + (interval * j);
            // Refresh is broadcast so the controller's transform follows the new position before
            // the generators read it.
            splineController.BroadcastMessage("Refresh");
            foreach (var generator in ViewGenerators)
            {
                // GenerateView may drop the spot, so not every step places scenery.
                generator.GenerateView();
            }
        }
        // The callback is optional and runs after the delay, once all steps are done.
        this.DelayInvoke(delay, () =>
        {
            if (completed != null)
            {
                completed();
            }
        });
    }




    public void StartGenerateViews()
    {
        splineController.Speed = CurvyMainGameController.Instance.playerSplineController.Speed;

        foreach (var generator in ViewGenerators)
        {
            generator.StartGenerateViews();
        }
    }
    public void StopGenerateViews()
    {
        splineController.Speed = 0;
        foreach (var generator in ViewGenerators)
        {
            generator.StopGenerateViews();
        }
    }
}
