using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public class ThreadManager : MonoBehaviour
{
    private static ThreadManager instance;
    protected List<UnityAction> actionList = new List<UnityAction>();

    public static ThreadManager Instance
    {
        get
        {
            if (!instance)
            {
                // FindObjectsOfType 대신 모든 씬, 프리팹, 에셋을 검색하는 
                // Resources.FindObjectsOfTypeAll를 사용합니다.
                ThreadManager[] objs = Resources.FindObjectsOfTypeAll<ThreadManager>();
                if (objs.Length > 0)
                {
                    // Takes the first match, which may be an inactive object or asset rather than
                    // a scene instance.
                    instance = objs[0];
                }
            }

            return instance;
        }
    }

    public void Init()
    {
    }

    public void AddAction(UnityAction _action)
    {
        lock (actionList)
        {
            actionList.Add(_action);
        }
    }

    protected void Start()
    {
        ThreadManager.Instance.Init();
    }

    protected void Update()
    {
        if (actionList.Count > 0)
        {
            // The queued actions are taken and the list cleared under the lock, so another thread
            // can queue while they run, and an action queued by one of them runs on the next frame.
            List<UnityAction> lActions;
            lock (actionList)
            {
                lActions = new List<UnityAction>(actionList);
                actionList.Clear();
            }
            foreach (UnityAction action in lActions)
            {
                try
                {
                    action();
                }
                catch (System.Exception e)
                {
                    Debug.LogError(string.Format("ThreadManager.Update() | {0}", e.Message));
                }
            }
        }
    }
}
