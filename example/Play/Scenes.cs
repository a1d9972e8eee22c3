using System;
using System.Collections.Generic;

namespace Play
{
    /// <summary>The scene table: scene name to builder. A stage helper adds its StageNN.Build here.</summary>
    public static class Scenes
    {
        public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
        {
            ["Title"] = Title.Build,
            ["Opening"] = Opening.Build,
            ["Select"] = Select.Build,
            ["Ending"] = Ending.Build,
            ["Stage00"] = Stage00.Build,
        };

        /// <summary>The engine's scene builder: false for a scene not in the table.</summary>
        public static bool Build(string name)
        {
            if (!Table.TryGetValue(name, out Action build)) return false;
            build();
            return true;
        }
    }
}
