/*
 * Switches the single additively loaded world scene. A different name unloads the current world,
 * then starts loading the new one asynchronously. The returned result lets callers poll for
 * completion and logs the load time once the load has finished. An empty name resets hints and
 * achievements and unloads the current world without loading another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldAsyncResult
{
	protected AsyncOperation m_Operation;

	public void SetAsync(AsyncOperation o)
	{
		m_Operation = o;
	}

    public bool IsFinished()
	{
		if(m_Operation != null)
		{
			bool r = m_Operation.isDone;
			if(r)
			{
				Benchmark.Stop("Load scene");
				Loger.Log("Game", () =>
				{
					return "(scene load " + Benchmark.Get("Load scene") + " ms)";
				});
			}
			return r;
		}
		
		// A result with no operation, which is returned when the requested world is already
		// current, never reports finished.
		return false;
	}
}

public class World : AdvancedMonoBehaviour
{
	public static World Instance;
	protected string m_WorldName = string.Empty;

	protected void Awake()
	{
		InstanceStart(ref Instance);
	}

	protected void OnDestroy()
	{
		InstanceStop(ref Instance);
	}

	public WorldAsyncResult SetWorld(string world)
	{
		if(world == string.Empty)
		{
			HintsManager.Instance.Reset();
			AchievementManager.Instance.Reset();
		}
		// Only a non-empty current world that differs from the request is unloaded; requesting the
		// same name skips both the unload and the load.
		if(m_WorldName != world && m_WorldName != string.Empty)
		{
			AnalyticsManager.SetCustomKey("World", "None");
			Loger.Log("Game", () => { return "scene destroy " + m_WorldName;});
			Benchmark.Start("Unload scene", 0);
			SceneManager.UnloadScene(m_WorldName);
			Benchmark.Stop("Unload scene");
			Loger.Log("Game", () =>
			{
				return "(scene unload " + Benchmark.Get("Unload scene") + " ms)";
			});
			m_WorldName = string.Empty;
		}

		WorldAsyncResult r = new WorldAsyncResult();

		if(world != m_WorldName)
		{
			AnalyticsManager.SetCustomKey("World", world);
			Loger.Log("Game", () => { return "scene load " + world;});
			Benchmark.Start("Load scene", 0);
			r.SetAsync(SceneManager.LoadSceneAsync(world, LoadSceneMode.Additive));
			m_WorldName = world;
		}

		return r;
	}

	public string GetWorld()
	{
		return m_WorldName;
	}


}
