/*
 * Lists the six node kinds that the node models distinguish.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Doozy.Engine.Nody.Models
{
    public enum NodeType
    {
        Start,
        Enter,
        Exit,
        SubGraph,
        General,
        Global
    }
}
