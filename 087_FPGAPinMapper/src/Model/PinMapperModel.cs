/*
 * Root of the loaded data: a project path, a list of components, and nets indexed by name for
 * lookup.
 */
using System.Collections.Generic;

namespace FPGA.PinMapper.Model
{
    public class PinMapperModel
    {
        public string ProjectFullPath { get; set; }

        #region Components 

        private readonly List<Component> components = new List<Component>();

        public IEnumerable<Component> Components => components;

        public void AddComponent(Component component)
        {
            components.Add(component);
        }

        public void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        #endregion Components 


        #region Nets

        /// <summary>
        /// Keyed by Net.Name at the time of AddNet: adding a second net with the same name throws,
        /// and a net renamed afterwards stays under its old key, so FindNetByName and RemoveNet
        /// miss it.
        /// </summary>
        private readonly Dictionary<string, Net> nets = new Dictionary<string, Net>();

        public IEnumerable<Net> Nets => nets.Values;

        public Net FindNetByName(string netName)
        {
            return nets.TryGetValue(netName, out var net) ? net : null;
        }

        public void AddNet(Net net)
        {
            nets.Add(net.Name, net);
        }

        public void RemoveNet(Net net)
        {
            nets.Remove(net.Name);
        }

        #endregion Nets 
    }
}
