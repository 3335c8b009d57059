// Stand-in for VContainer's LifetimeScope (the package is not available here): builds a container and injects listed objects.
using System.Collections.Generic;
using UnityEngine;

namespace VContainer.Unity
{
    [DefaultExecutionOrder(-5000)]
    public class LifetimeScope : MonoBehaviour
    {
        public List<GameObject> autoInjectGameObjects = new List<GameObject>();

        public IObjectResolver Container { get; private set; }

        protected virtual void Awake()
        {
            var container = new Container();
            Configure(container);
            Container = container;
            foreach (var target in autoInjectGameObjects)
            {
                if (target == null)
                    continue;
                foreach (var component in target.GetComponentsInChildren<MonoBehaviour>(true))
                    Container.Inject(component);
            }
        }

        protected virtual void Configure(IContainerBuilder builder)
        {
        }
    }
}
