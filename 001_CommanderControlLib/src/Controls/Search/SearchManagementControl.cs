/*
 * A DevExpress user control with seven buttons that drives one search: it turns button clicks into
 * ButtonPressed events for a host, and keeps the buttons' enabled state and texts in step with a
 * search processor. SetSearchProcessor subscribes to the processor's events. Each handler marshals
 * onto the UI thread with Invoke, finds the task with the processor's Id in the task pool, and
 * passes that task's state to SetButtonsState(TaskState). That method also raises
 * SearchProcessorStateChanged. The pause button's Tag records whether it currently means Pause or
 * Resume, and Dispose unsubscribes from the processor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using P2CTypes;
using CommanderControlLib;
using DevExpress.XtraEditors;
using System.ComponentModel;
using P2CModel.Model;

namespace CommanderControlLib.Controls.Search
{
    public class SearchManagementControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region enums
		/// <summary>
		/// Values carried by ButtonPressed; Pause and Resume share one physical button and are told
		/// apart by its Tag.
		/// </summary>
		public enum ButtonType
		{
			Start,
			Stop,
			Pause,
			Resume,
			Browse,
			Reset,
			Default,
		}

		#endregion

		#region event args
		public class ButtonPressedEventArgs : EventArgs
		{
			private ButtonType buttonType;
			public ButtonPressedEventArgs(ButtonType buttonType)
			{
				this.buttonType = buttonType;
			}

			public ButtonType ButtonType
			{
				get { return buttonType; }
			}
		}

		/// <summary>
		/// Carries the task state that SetButtonsState(TaskState) has just applied to the buttons.
		/// </summary>
		public class TaskStateEventArgs : EventArgs
		{
			private TaskState taskState;
			public TaskStateEventArgs(TaskState taskState)
			{
				this.taskState = taskState;
			}

			public TaskState TaskState
			{
				get { return taskState; }
			}
		}

		#endregion

		#region Events
		/// <summary>
		/// Raised from btn_Click for every button except Help, which is handled inside the control.
		/// </summary>
		public event EventHandler<ButtonPressedEventArgs> ButtonPressed;
		/// <summary>
		/// Raised at the end of every SetButtonsState(TaskState) call, including calls a host makes
		/// directly.
		/// </summary>
		public event EventHandler<TaskStateEventArgs> SearchProcessorStateChanged;
		#endregion

		#region controls
        internal System.Windows.Forms.Button btnStart;
        internal System.Windows.Forms.Button btnBrowse;
        internal System.Windows.Forms.Button btnReset;
        internal System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnSetDefault;
        internal System.Windows.Forms.Button btnPause;
        internal System.Windows.Forms.Button btnStop;

		#endregion

        /// <summary>
        /// Null until SetSearchProcessor is called; SetButtonsState(TaskState) reads its BaseNode,
        /// so this must be set before that overload runs.
        /// </summary>
        private P2CModel.Tasks.Helpers.ISearchProcessor searchProcessor;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Searcher

        public SearchManagementControl()
        {
            // InitializeComponent must run first because InitControls sets texts and handlers on
            // the buttons it creates.
            InitializeComponent();
            InitControls();
        }

        private void InitControls()
        {
            // btn_Click casts this Tag to ButtonType, so the pause button must always carry one.
            btnPause.Tag = ButtonType.Pause;

            // Localized headers replace the placeholder texts set by the designer code.
            btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.buttonStart");
            btnPause.Text = Common.ResourceManager.GetHeader("SearchControl.buttonPause");
            btnStop.Text = Common.ResourceManager.GetHeader("SearchControl.buttonStop");
            btnBrowse.Text = Common.ResourceManager.GetHeader("SearchControl.buttonBrowse");
            btnHelp.Text = Common.ResourceManager.GetHeader("SearchControl.buttonHelp");
            btnReset.Text = Common.ResourceManager.GetHeader("SearchControl.buttonReset");
            btnSetDefault.Text = Common.ResourceManager.GetHeader("SearchControl.buttonSetDefault");

            // All seven buttons share one handler, which dispatches on the sender.
            btnStart.Click += new EventHandler(btn_Click);
            btnPause.Click += new EventHandler(btn_Click);
            btnStop.Click += new EventHandler(btn_Click);
            btnBrowse.Click += new EventHandler(btn_Click);
            btnHelp.Click += new EventHandler(btn_Click);
            btnReset.Click += new EventHandler(btn_Click);
            btnSetDefault.Click += new EventHandler(btn_Click);
        }

        /// <summary>
        /// A null argument just detaches the old processor and leaves the buttons as they are,
        /// because SetButtonsState skips null.
        /// </summary>
        public void SetSearchProcessor(ISearchProcessor searchProcessor)
        {
            // Detach the previous processor first so its events no longer reach this control.
            if (this.searchProcessor != null) 
            {
                ClearSearchProcessor();
            }

            this.searchProcessor = searchProcessor;

            if (this.searchProcessor != null) 
            {
                this.searchProcessor.SearchUserMessage += new SearchUserMessageDelegate(searchProcessor_SearchUserMessage);
                this.searchProcessor.PausedOnResultsLimit += new SearchProcessorDelegate(searchProcessor_PausedOnResultsLimit);
                this.searchProcessor.ResumedOnResultsLimit += new SearchProcessorDelegate(searchProcessor_ResumedOnResultsLimit);
                this.searchProcessor.Restarted += new SearchProcessorDelegate(searchProcessor_Restarted);
                this.searchProcessor.StateChanged += new SearchProcessorFlagDelegate(searchProcessor_StateChanged);

                // A processor that has already reached its result limit shows the SearchNext
                // header on the start button instead of the start text.
                if (this.searchProcessor.MaxResultsCounterReached)
                {
                    btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.SearchNext");
                }
                else
                {
                    btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.buttonStart");
                }
            }

            SetButtonsState(this.searchProcessor);
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegate equality compares target and
        /// method, so each -= matches the += in SetSearchProcessor.
        /// </summary>
        private void ClearSearchProcessor()
        {
            if (searchProcessor != null)
            {
                searchProcessor.SearchUserMessage -= new SearchUserMessageDelegate(searchProcessor_SearchUserMessage);
                searchProcessor.PausedOnResultsLimit -= new SearchProcessorDelegate(searchProcessor_PausedOnResultsLimit);
                searchProcessor.ResumedOnResultsLimit -= new SearchProcessorDelegate(searchProcessor_ResumedOnResultsLimit);
                searchProcessor.Restarted -= new SearchProcessorDelegate(searchProcessor_Restarted);
                searchProcessor.StateChanged -= new SearchProcessorFlagDelegate(searchProcessor_StateChanged);
            }
            searchProcessor = null;
        }

        private void searchProcessor_SearchUserMessage(String message)
        {
            // Processor events may arrive on another thread. Invoke runs the handler on the UI
            // thread and blocks the caller until it returns, so the processor waits until the user
            // closes the message box.
            this.Invoke(new SearchUserMessageDelegate(Inv_searchProcessor_SearchUserMessage), new object[] { message });
        }

        private void Inv_searchProcessor_SearchUserMessage(String message)
        {
            // Exceptions go to the explorer manager instead of travelling back through Invoke to
            // the processor.
            try
            {
                MessageBox.Show(this,
                    message,
                    P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private void searchProcessor_ResumedOnResultsLimit(ISearchProcessor searchProcessor)
        {
            this.Invoke(new SearchProcessorDelegate(Inv_searchProcessor_ResumedOnResultsLimit), new object[] { searchProcessor });
        }

        private void Inv_searchProcessor_ResumedOnResultsLimit(ISearchProcessor searchProcessor)
        {
            try
            {
                // Resuming and pausing on the result limit both leave the start button showing
                // SearchNext.
                btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.SearchNext");
                SetButtonsState(searchProcessor);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private void searchProcessor_PausedOnResultsLimit(ISearchProcessor searchProcessor)
        {
            this.Invoke(new SearchProcessorDelegate(Inv_searchProcessor_PausedOnResultsLimit), new object[] { searchProcessor });
        }

        private void Inv_searchProcessor_PausedOnResultsLimit(ISearchProcessor searchProcessor)
        {
            try
            {
                btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.SearchNext");
                SetButtonsState(searchProcessor);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// The flag is ignored; no Invoke is needed here because SetButtonsState(ISearchProcessor)
        /// marshals itself.
        /// </summary>
        private void searchProcessor_StateChanged(ISearchProcessor searchProcessor, bool flag)
        {
            SetButtonsState(searchProcessor);
        }

        private void searchProcessor_Restarted(ISearchProcessor searchProcessor)
        {
            SetButtonsState(searchProcessor);
        }

        private void SetButtonsState(ISearchProcessor searchProcessor)
        {
            // With a null processor nothing is updated.
            if (searchProcessor != null)
            {
                this.Invoke(new SearchProcessorDelegate(Inv_SetButtonsState), new object[] { searchProcessor });
            }
        }

        private void Inv_SetButtonsState(ISearchProcessor searchProcessor)
        {
            try
            {
                // The state comes from the pool entry with the processor's Id, not from the
                // processor. If that lookup yields anything other than a SearchTask, the buttons
                // stay unchanged.
                ITask task = Common.Model.TaskPool.FindTaskByID(searchProcessor.Id);
                if (task is SearchTask)
                {
                    SetButtonsState(task.TaskState);
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// This overload touches controls without Invoke, so it must run on the UI thread. When
        /// IsRunning is true, only Pause and Stop are enabled. Otherwise Start, Reset and
        /// SetDefault are enabled, Browse is enabled only if the processor has a BaseNode, and
        /// Pause and Stop are disabled.
        /// </summary>
        public void SetButtonsState(TaskState state)
        {
            btnStart.Enabled = !TaskStates.IsRunning(state);
            btnPause.Enabled = TaskStates.IsRunning(state);
            btnStop.Enabled = !btnStart.Enabled;
            btnBrowse.Enabled = btnStart.Enabled && searchProcessor.BaseNode != null;
            btnReset.Enabled = btnStart.Enabled;
            btnSetDefault.Enabled = btnStart.Enabled;

            // For any state other than Paused, a button that showed Resume goes back to Pause.
            if (state != TaskState.Paused)
            {
                btnPause.Tag = ButtonType.Pause;
                btnPause.Text = Common.ResourceManager.GetHeader("SearchControl.buttonPause");
            }
            // Paused turns the button into Resume. Executing and Queuing keep whatever start text
            // is shown, such as SearchNext. Every other state restores the plain start text.
            switch (state)
            {
                case TaskState.Paused:
                    btnPause.Tag = ButtonType.Resume;
                    btnPause.Text = Common.ResourceManager.GetHeader("SearchControl.buttonResume");
                    break;
                case TaskState.Executing:
                case TaskState.Queuing:
                    break;
                default:
                    btnStart.Text = Common.ResourceManager.GetHeader("SearchControl.buttonStart");
                    break;
            }

            // Listeners are notified only after the buttons reflect the new state.
            OnSearchProcessorStateChanged(state);
        }

		#endregion

		#region event handling methods
		private void btn_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender == btnStart)
				{
					OnButtonPressed(ButtonType.Start);
				}
				else if (sender == btnPause)
				{
					// The Tag set by InitControls or SetButtonsState decides whether this click
					// means Pause or Resume.
					ButtonType cmdType = (ButtonType)btnPause.Tag;
					if (cmdType == ButtonType.Resume)
					{
						OnButtonPressed(ButtonType.Resume);
					}
					else
					{
						OnButtonPressed(ButtonType.Pause);
					}
				}
				else if (sender == btnStop)
				{
					OnButtonPressed(ButtonType.Stop);
				}
				else if (sender == btnBrowse)
				{
					OnButtonPressed(ButtonType.Browse);
				}
				else if (sender == btnReset)
				{
					OnButtonPressed(ButtonType.Reset);
				}
				else if (sender == btnSetDefault)
				{
					OnButtonPressed(ButtonType.Default);
				}
				else if (sender == btnHelp)
				{
					// Help is served directly and raises no ButtonPressed event.
					Common.ShowHelp();
				}
			}
			catch (Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		#endregion

		#region event method raiser
		/// <summary>
		/// Public, so a host can raise the same event without a click; with no subscribers nothing
		/// happens.
		/// </summary>
		public void OnButtonPressed(ButtonType buttonType)
		{
			if (ButtonPressed != null)
			{
				ButtonPressed(this, new ButtonPressedEventArgs(buttonType));
			}
		}

		/// <summary>
		/// Also public; SetButtonsState(TaskState) calls it after each update.
		/// </summary>
		public void OnSearchProcessorStateChanged(TaskState taskState)
		{
			if (SearchProcessorStateChanged != null)
			{
				SearchProcessorStateChanged(this, new TaskStateEventArgs(taskState));
			}
		}
		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unsubscribing first stops the processor from calling Invoke on a disposed
				// control.
				ClearSearchProcessor();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Pause and Stop start disabled, so until a processor is set only Start, Browse, Reset,
		/// SetDefault and Help can be clicked. The placeholder texts are replaced by InitControls.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnStart = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnSetDefault = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(3, 18);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(99, 23);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(3, 112);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(99, 23);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(3, 141);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(99, 23);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(3, 210);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(99, 23);
            this.btnHelp.TabIndex = 0;
            this.btnHelp.Text = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            // 
            // btnSetDefault
            // 
            this.btnSetDefault.Location = new System.Drawing.Point(3, 170);
            this.btnSetDefault.Name = "btnSetDefault";
            this.btnSetDefault.Size = new System.Drawing.Size(99, 23);
            this.btnSetDefault.TabIndex = 0;
            this.btnSetDefault.Text = "btnSetDefault";
            this.btnSetDefault.UseVisualStyleBackColor = true;
            // 
            // btnPause
            // 
            this.btnPause.Enabled = false;
            this.btnPause.Location = new System.Drawing.Point(3, 47);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(99, 23);
            this.btnPause.TabIndex = 0;
            this.btnPause.Text = "btnPause";
            this.btnPause.UseVisualStyleBackColor = true;
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(3, 76);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(99, 23);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            // 
            // SearchManagementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnSetDefault);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStart);
            this.Name = "SearchManagementControl";
            this.Size = new System.Drawing.Size(106, 236);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
