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
            ["Stage01"] = Stage01.Build,
            ["Stage02"] = Stage02.Build,
            ["Stage03"] = Stage03.Build,
            ["Stage04"] = Stage04.Build,
            ["Stage05"] = Stage05.Build,
            ["Stage07"] = Stage07.Build,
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
