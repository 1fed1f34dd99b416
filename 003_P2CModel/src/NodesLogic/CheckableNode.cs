/*
 * Keeps each child's checked flag in its parent's map, keyed by the child's URLName, so check
 * states are remembered per name. Once inited, GetCheckState reads this node's state from the
 * parent's map, adding an entry from the parent's current state when none exists. UpdateChecks and
 * UpdateChildStateOnParentChecks write the new state into the parent's map before running base
 * behaviour. UpdateCheckRecursive empties this node's own map first, so children re-seed from it.
 * Every map access locks on the map instance itself.
 */
using System.Collections.Generic;
using P2CModel.Nodes.Storage;
using UtilsLib.PropertyUtils;

namespace P2CModel.NodesLogic
{
    public class CheckableNode : BaseContainerNode
    {
        protected bool inited;
        /// <summary>
        /// Child URLName to checked flag; children lock and write this same instance.
        /// </summary>
        private Dictionary<string, bool> checksMap = new Dictionary<string, bool>();

        public CheckableNode(INode parentNode) : base(parentNode) { }

        public Dictionary<string, bool> ChecksMap { get { return checksMap; } }

        /// <summary>
        /// Copies entries into the existing instance rather than swapping the reference, so locks
        /// taken on it stay meaningful.
        /// </summary>
        internal void SetChecksMap(Dictionary<string, bool> newMap) {
            lock (checksMap) {
                checksMap.Clear();
                foreach (var kv in newMap) {
                    checksMap.Add(kv.Key, kv.Value);
                }
            }
        }

        public override void GetCheckState() {
            if (!inited) {
                base.GetCheckState();
            } else {
                CheckableNode checkableNode = Parent as CheckableNode;
                bool parentState = false;

                if (Parent != null) {
                    parentState = Parent.CheckState == NodeCheckState.Checked;
                    if (checkableNode != null) {
                        lock (checkableNode.ChecksMap) {
                            // On a miss TryGetValue resets parentState to false, so it is
                            // recomputed and stored; if URLName is null the parent's checked state
                            // is used unchanged.
                            if (URLName != null && !checkableNode.ChecksMap.TryGetValue(URLName, out parentState)) {
                                parentState = Parent.CheckState == NodeCheckState.Checked;
                                checkableNode.ChecksMap.Add(URLName, parentState);
                            }
                        }
                    }
                    // With no Parent, checkState keeps its previous value.
                    checkState = parentState ? NodeCheckState.Checked : NodeCheckState.Unchecked;
                }
            }
        }

        public override void UpdateChecks(bool state) {
            CheckableNode checkableNode = Parent as CheckableNode;

            if (checkableNode != null)
            lock (checkableNode.ChecksMap)
            {
                if (URLName != null)
                    checkableNode.ChecksMap[URLName] = state;
            }
            base.UpdateChecks(state);

        }

        protected override void UpdateChildStateOnParentChecks(NodeCheckState newState) {
            CheckableNode checkableNode = Parent as CheckableNode;

            if (checkableNode != null)
            lock (checkableNode.ChecksMap)
            {
                if (URLName != null)
                    checkableNode.ChecksMap[URLName] = newState == NodeCheckState.Checked;
            }
            base.UpdateChildStateOnParentChecks (newState);
        }

        protected override void UpdateCheckRecursive(bool state) {
            lock (checksMap) {
                // Emptying the map makes children take this node's new state on their next lookup.
                checksMap.Clear();
            };
            base.UpdateCheckRecursive(state);
        }

        protected override bool CanUpdateCheckRecursive(INode node) {
            // PseudoStreamNode children are skipped by the recursive update.
            return !(node is PseudoStreamNode);
        }

        override public void Dispose() {
            base.Dispose();
            lock (checksMap) {
                checksMap.Clear();
            }
        }

        public override string IconName { get { return ""; } }

        protected override PropertyBag PropertyBag { get { return null; } }

        public override string Name { get { return ""; } }

        public override NodeCategory Category { get { return NodeCategory.Unknown; } }

        protected override IReader CreateReader() {
            return null;
        }
    }
}
