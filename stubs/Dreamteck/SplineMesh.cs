// Stand-in for Dreamteck Splines' SplineMesh: its sample resolution and its channels of repeated meshes.
using System.Collections.Generic;
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineMesh : MonoBehaviour
    {
        public double resolution = 1.0;

        // One channel that places one mesh along the spline, as a blank mesh generator starts with.
        readonly List<Channel> channels = new List<Channel> { new Channel() };

        public class Channel
        {
            public int count = 1;     // how many copies of the mesh it lays along the spline
        }

        public int GetChannelCount()
        {
            return channels.Count;
        }

        public Channel GetChannel(int index)
        {
            return channels[index];
        }
    }
}
