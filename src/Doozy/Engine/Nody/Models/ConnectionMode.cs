/*
 * Two connection modes for node models: Override or Multiple.
 */
using UnityEngine;

namespace Doozy.Engine.Nody.Models
{
    public enum ConnectionMode { Override, Multiple }
}
