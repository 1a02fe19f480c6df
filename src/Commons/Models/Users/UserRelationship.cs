using System.Collections.Generic;

namespace Commons.Models.Users
{
    /// <summary>
    /// Bond between the user and another player, known by the name the server sends.
    /// </summary>
    public class UserRelationship
    {
        private static Dictionary<string, UserRelationship> register = new Dictionary<string, UserRelationship>();

        public static UserRelationship NONE = new UserRelationship("NONE");
        public static UserRelationship FRIEND = new UserRelationship("FRIEND");
        public static UserRelationship NEIGHBOR = new UserRelationship("NEIGHBOR");

        private UserRelationship(string name)
        {
            Name = name;
            register.Add(name, this);
        }

        public string Name { get; private set; }

        /// <summary>
        /// Null for a null or unknown name.
        /// </summary>
        public static UserRelationship GetByName(string name)
        {
            UserRelationship relationship = null;
            if (name != null)
            {
                register.TryGetValue(name, out relationship);
            }
            return relationship;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
