/*
 * Polls a set of drive letters on a timer and raises LowDiskSpace once when a ready fixed or
 * removable drive falls below the threshold, re-arming after the drive recovers. The timer is
 * stopped while each check runs and restarted in the finally. Handlers run on the timer's thread
 * while syncObj is held.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.IO;

namespace P2CModel.Utils
{
	public class FreeSpaceMonitor
	{
        public delegate void LowDiskSpaceDelegate(char letter);
		public event LowDiskSpaceDelegate LowDiskSpace;

		public FreeSpaceMonitor()
			: this(50, 5000.0)
		{ }
		Timer updateTimer = new Timer();
		List<char> detectedDrives = new List<char>();
		List<char> monitoringDrives = new List<char>();
		object syncObj = new object();

		/// <summary>
		/// Compared as minFreeSpaceMb × 1,000,000 bytes, so the default of 50 means 50,000,000
		/// bytes.
		/// </summary>
		private long minFreeSpaceMb;

		public FreeSpaceMonitor(long minFreeSpaceMb, double updateInterval)
		{
			this.minFreeSpaceMb = minFreeSpaceMb;

			updateTimer.Interval = updateInterval;
			updateTimer.Elapsed +=
				new ElapsedEventHandler(updateTimer_Elapsed);
			updateTimer.Start();
		}

		public void AddMonitoringDrive(char driveLetter)
		{
			// Letters are upper-cased so 'c' and 'C' refer to the same entry; adding a letter
			// already present does nothing.
			driveLetter = char.ToUpper(driveLetter);
			lock (syncObj)
			{
				if (monitoringDrives.Contains(driveLetter))
				{
					return;
				}
				monitoringDrives.Add(driveLetter);
			}
		}

		public void RemoveMonitoringDrive(char driveLetter)
		{
			driveLetter = char.ToUpper(driveLetter);
			lock (syncObj)
			{
                monitoringDrives.Remove(driveLetter);
			}
		}

		private void updateTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				updateTimer.Stop();
				lock (syncObj)
				{
					foreach (char driveLetter in monitoringDrives)
					{
						DriveInfo di = new DriveInfo(new string(driveLetter, 1));
						if (di.IsReady && (di.DriveType == DriveType.Removable ||
                            di.DriveType == DriveType.Fixed))
						{
							if (di.AvailableFreeSpace < minFreeSpaceMb * 1000 * 1000)
							{
								// detectedDrives records drives already reported, so one low-space
								// episode raises the event once; with no subscriber the drive is
								// not recorded and is reported once a handler is attached.
								if (LowDiskSpace != null && !detectedDrives.Contains(driveLetter))
								{
									detectedDrives.Add(driveLetter);
									LowDiskSpace(driveLetter);
								}
							}
							else
							{
								// Recovery removes the drive from detectedDrives, so a later drop
								// is reported again.
								if (detectedDrives.Contains(driveLetter))
								{
									detectedDrives.Remove(driveLetter);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
			finally
			{
				updateTimer.Start();
			}
		}

		public long MinFreeSpaceMb
		{
			get { return minFreeSpaceMb; }
		}
	}
}
