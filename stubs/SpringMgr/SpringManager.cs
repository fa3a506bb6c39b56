// Stand-in for SpringMgr.SpringManager, a spring-bone component; the project only turns it on and off. Written from the project's callers.
using UnityEngine;

namespace SpringMgr
{
	public class SpringManager : MonoBehaviour
	{
	}
}
