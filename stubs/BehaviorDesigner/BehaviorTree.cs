// Stand-in for the Behavior Designer package's BehaviorTree. The tree assets that steer the crowds
// are data, not code, and are not here: the tree keeps its variables and whether it runs, for the
// host to read.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : Behaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public bool isRunning { get; private set; }

        public void SetVariableValue(string name, object value) => variables[name] = value;

        public object GetVariable(string name) => variables.TryGetValue(name, out var value) ? value : null;

        public void EnableBehavior() => isRunning = true;

        public void DisableBehavior() => isRunning = false;
    }
}
