using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using P2CModel.NativeWrappers;

namespace P2CModel.Sessions
{
  /// <summary>
  /// Central class to manage all sessions (tasks) of an agent.
  /// Receives notifications when sessions are started, changed, stopped, or removed.
  /// </summary>
  public class SessionManager : IDisposable
  {
    private IConnection connection;
    private Dictionary<string, BaseSession> sessions =
      new Dictionary<string, BaseSession>();

    /// <summary>
    /// Native handle passed as the first argument to every native call.
    /// </summary>
    private IntPtr self;

    /// <summary>
    /// Constructor, used internally only.
    /// </summary>
    /// <param name="connection">Connection to the remote core.</param>
    /// <param name="self">Native object handle.</param>
    internal SessionManager(IConnection connection, IntPtr self)
    {
      this.connection = connection;
      this.self = self;
    }

    /// <summary>
    /// Get the current connection.
    /// </summary>
    public IConnection Connection
    {
      get { return connection; }
    }

    private BaseSession FindSession(string sessionId)
    {
      BaseSession session = null;

      lock (sessions)
      {
        // Leaves session null when the id is unknown, so callers get null rather than an
        // exception.
        sessions.TryGetValue(sessionId, out session);
      }

      return session;
    }

    /// <summary>
    /// Add a new session to the manager.
    /// (Should only be used internally.)
    /// </summary>
    /// <param name="session">The session to add.</param>
    public void AddSession(BaseSession session)
    {
      lock (sessions)
      {
        // Throws if another session with the same SessionId is already registered.
        sessions.Add(session.SessionId, session);
      }
    }

    /// <summary>
    /// Remove a session from the manager.
    /// </summary>
    /// <param name="session">The session to remove.</param>
    public void RemoveSession(BaseSession session)
    {
      lock (sessions)
      {
        // Removing an id that is not present does nothing. The entry leaves the dictionary before
        // any stop request, so FindSession no longer returns this session while the native stop is
        // in flight.
        sessions.Remove(session.SessionId);
      }

      if (connection.IsAlive)
      {
        // Requests stopping only if connected to a remote core: Locally all tasks are terminated
        // when the remote core terminates its process.
        session.InterlockedSynStopped(() => { if (!session.Stopped) StopSession(session.SessionId); });
      }
    }

    /// <summary>
    /// Ids are marshalled as UTF-16 strings using the cdecl calling convention.
    /// </summary>
    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    protected static extern IntPtr StopSession_SessionManager(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId);

    /// <summary>
    /// Stop a session.
    /// </summary>
    /// <param name="sessionId">Unique id of the session (can be obtained via the Id property).</param>
    public void StopSession(string sessionId)
    {
      BaseNativeException.Dispatch(StopSession_SessionManager(self, sessionId));
    }

    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    protected static extern IntPtr PauseSession_SessionManager(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId);

    /// <summary>
    /// (Temporarily) stop a session. The session can be resumed at a later time.
    /// </summary>
    /// <param name="sessionId">Unique id of the session (can be obtained via the Id property).</param>
    public void PauseSession(string sessionId)
    {
      BaseNativeException.Dispatch(PauseSession_SessionManager(self, sessionId));
    }

    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    protected static extern IntPtr ResumeSession_SessionManager(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId);

    /// <summary>
    /// Resume a session (that was previously paused).
    /// </summary>
    /// <param name="sessionId">Unique id of the session to resume.</param>
    public void ResumeSession(string sessionId)
    {
      BaseNativeException.Dispatch(ResumeSession_SessionManager(self, sessionId));
    }

    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    protected static extern IntPtr AbortSessions_SessionManager(IntPtr self,
      [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] sessionIds, int count);

    /// <summary>
    /// Abort all sessions running on the agent.
    /// </summary>
    public void ClearAgentSessions()
    {
      string[] sessionIds;

      lock (sessions)
      {
        // With no sessions, no native abort call is made.
        if (sessions.Keys.Count > 0)
        {
          sessionIds = new string[sessions.Keys.Count];

          // Keys are copied under the lock, so the array length passed as count matches the ids it
          // holds.
          sessions.Keys.CopyTo(sessionIds, 0);

          BaseNativeException.Dispatch(AbortSessions_SessionManager(self, sessionIds, sessionIds.Length));
        }
      }
    }


    /// <summary>
    /// Delete all sessions managed by the current manager.
    /// </summary>
    public void Dispose()
    {
      lock (sessions)
      {
        // Disposes a copy of the values. The lock is re-entrant on this thread, so if a session's
        // Dispose changes this dictionary, iterating the live collection would throw.
        foreach (BaseSession session in new ArrayList(sessions.Values))
        {
          session.Dispose();
        }

        sessions.Clear();
      }

      // Called after the sessions are cleared so the finalizer does not run Dispose a second time.
      GC.SuppressFinalize(this);
    }

    ~SessionManager()
    {
      Dispose();
    }

    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr SetRank_SessionManager(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId, int rank);

    /// <summary>
    /// Set the rank of a session.
    /// </summary>
    /// <param name="rank">The new rank.</param>
    /// <param name="sessionId">Unique id of the session.</param>
    public void SetRank(int rank, string sessionId)
    {
      // Native rank calls are serialized on the same lock that guards the dictionary.
      lock (sessions)
      {
        BaseNativeException.Dispatch(SetRank_SessionManager(self, sessionId, rank));
      }
    }


    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetRank_SessionManager(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId, out int rank);
    /// <summary>
    /// Get the rank of a session.
    /// </summary>
    /// <param name="sessionId">Unique id of the session.</param>
    /// <returns>The rank of the session.</returns>
    public int GetRank(string sessionId)
    {
      lock (sessions)
      {
        int rank = 0;
        BaseNativeException.Dispatch(GetRank_SessionManager(self, sessionId, out rank));
        return rank;
      }
    }
  }
}
