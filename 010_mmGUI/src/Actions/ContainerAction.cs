/*
 * Groups several actions behind one entry. It is enabled while any registered action is enabled,
 * and running it runs only the first enabled action in registration order. Enable changes of the
 * members are re-raised as its own.
 */
using System.Collections.Generic;
using dorlafen.Controls.Actions;

namespace mm.GUI.Actions
{
    public class ContainerAction : BaseGUIAction
    {
        List<BaseGUIAction> list = new List<BaseGUIAction>();
        public ContainerAction()
            : base("", "", "")
        {
        }

        public void Register(BaseGUIAction action)
        {
            list.Add(action);
            action.EnableChanged += new dorlafen.Controls.Utils.BoolHandler(action_EnableChanged);
        }

        void action_EnableChanged(bool fValue)
        {
            this.OnEnableChanged();
        }

        protected override bool IsEnable()
        {
            // With nothing registered, the container is disabled.
            foreach (BaseGUIAction act in list)
            {
                if (act.Enable)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stops after the first enabled action, so later enabled actions never run in the same
        /// call.
        /// </summary>
        public override void Do(object obj)
        {
            foreach (BaseGUIAction act in list)
            {
                if (act.Enable)
                {
                    act.Do(obj);
                    break;
                }
            }
            
        }
    }
}
