// Stands in for Unity's navigation: there is no nav mesh, so an agent walks straight at its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool hasPath { get; private set; }
        bool stopped;
        Vector3 destination;

        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }
        public void ResetPath() { hasPath = false; }

        internal override void engine_update()
        {
            if (enabled && hasPath && !stopped)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
