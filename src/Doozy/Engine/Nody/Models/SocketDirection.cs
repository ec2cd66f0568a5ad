/*
 * Direction of a socket: it is either an input or an output.
 */
using UnityEngine;

namespace Doozy.Engine.Nody.Models
{
    public enum SocketDirection { Input, Output }
}
