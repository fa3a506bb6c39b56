/*
 * Makes a camera follow one base runner from a fixed offset. The SetTargetProc coroutine picks the
 * runner, first after one second and then every half second, from the fielder's state and the
 * runners' progress, and stores that runner's transform in target. Update then places RunnerCamera
 * at that transform plus addVector on each frame.
 */
using UnityEngine;
using System.Collections;

public class RunnerScreen : MonoBehaviour {

    //target setting
    public Camera RunnerCamera;

    public GameObject ScreenBox;

    private Transform target;

    private Runner runner;      //ランナークラス
    private Fielder fielder;

    /// <summary>
    /// Camera offset from the runner in world axes: 4 units up and 11 units back along z.
    /// </summary>
    Vector3 addVector = new Vector3(0f,4f,-11f);

    void Awake () {
    }

    public void SetTarget()
    {
    }

    void OnEnable()
    {
    }

    IEnumerator SetTargetProc()
    {

        float waitTime = 1f;

        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            waitTime = 0.5f;

            int targetRunner = -1;

            if (fielder.m_state == Fielder.State.Throwing)
            {
                // While a throw is in the air, follow the runner heading to the base being thrown
                // to, or else the runner heading home.
                targetRunner = runner.GetRunnerNextBase(fielder.m_throwBase);
                if (targetRunner == -1)
                {
                    targetRunner = runner.GetRunnerNextBase((int)Base.Home);
                    if (targetRunner == -1)
                    {
                        // With one runner this picks index 0, and with none it yields -1, which
                        // keeps the old target. With more runners, the first one that is neither
                        // out nor deleted is taken, falling back to index 0.
                        if (runner.m_runnerNum <= 1)
                        {
                            targetRunner = runner.m_runnerNum - 1;
                        }
                        else
                        {
                            for (int i = 0; i < runner.m_runnerNum; ++i)
                            {
                                if ((runner.m_stRunner[i].outFlag == false) && (runner.m_stRunner[i].deleteFlag == false))
                                {
                                    targetRunner = i;
                                    break;
                                }
                            }
                            if (targetRunner == -1)
                            {
                                targetRunner = 0;
                            }
                        }
                    }
                }
            }
            else if (fielder.m_state == Fielder.State.SceneChange)
            {
                // At a scene change, the same fallback starts from the runner heading home.
                targetRunner = runner.GetRunnerNextBase((int)Base.Home);
                if (targetRunner == -1)
                {
                    if (runner.m_runnerNum <= 1)
                    {
                        targetRunner = runner.m_runnerNum - 1;
                    }
                    else
                    {
                        for (int i = 0; i < runner.m_runnerNum; ++i)
                        {
                            if ((runner.m_stRunner[i].outFlag == false) && (runner.m_stRunner[i].deleteFlag == false))
                            {
                                targetRunner = i;
                                break;
                            }
                        }
                        if (targetRunner == -1)
                        {
                            targetRunner = 0;
                        }
                    }
                }
            }

            // Any other fielder state leaves targetRunner at -1, so the camera keeps its current
            // target.
            if (targetRunner != -1)
            {
                target = runner.m_stRunner[targetRunner].runnerPrefab;
            }

        }

    }

    // Update is called once per frame
    void Update()
    {

        // Until a target has been chosen, the camera does not move.
        if (target != null)
        {
            RunnerCamera.transform.position = target.position + addVector;

        }
    }
}
