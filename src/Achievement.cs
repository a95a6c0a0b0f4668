/*
 * Holds one achievement built from its configuration: a description, a score and one Requirement
 * per stat identifier, each with a target value and an unlocked flag. Game sets the flags and then
 * polls them to decide when the whole achievement is reached.
 */
using System.Collections.Generic;

namespace TORRATOR
{
    public class Requirement
    {
        public int Value;
        public bool Unlocked;
    }

    public class Achievement
    {
        public string Description { get; set; }
        public Dictionary<string, Requirement> Requirements { get; private set; }

        public bool Unlocked { get; set; }

        public int Score { get; set; }

        public Achievement(string description, List<Configuration.RequirementConfig> requirements, int score)
        {
            Requirements = new Dictionary<string, Requirement>();

            Description = description;
            foreach (var req in requirements)
            {
                // Add throws if two requirements name the same stat identifier.
                Requirements.Add(req.StatIdentifier, new Requirement { Value = req.Value, Unlocked = false });
            }

            Unlocked = false;

            Score = score;
        }

        /// <summary>
        /// An achievement with no requirements counts as fully unlocked.
        /// </summary>
        public bool AreAllRequirementsUnlocked()
        {
            foreach(Requirement r in Requirements.Values)
            {
                if(r.Unlocked == false)
                {
                    return false;
                }
            }
            return true;
        }

        public void UnlockRequirement(string identifier)
        {
            // Unknown identifiers are ignored, and a requirement once unlocked is never locked
            // again.
            if (Requirements.ContainsKey(identifier))
            {
                Requirements[identifier].Unlocked = true;
            }
        }
    }

}
