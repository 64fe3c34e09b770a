// Stand-in for Vuforia's runtime: the AR controller, the camera device, image target tracking and
// cloud recognition. The host starts the camera and reports what the camera sees (a tracking status
// for a target, a recognised target's metadata); each scene's camera starts stopped.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace Vuforia
{
	public class VuforiaARController
	{
		readonly List<Action> callbacks = new List<Action>();

		public static VuforiaARController Instance { get; } = new VuforiaARController();
		public bool HasStarted { get; private set; }

		VuforiaARController()
		{
			SceneManager.sceneLoading += scene => { HasStarted = false; CameraDevice.Instance.Mode = CameraDevice.FocusMode.FOCUS_MODE_NORMAL; };
		}

		// Called back when the camera starts, at once if it has already started.
		public void RegisterVuforiaStartedCallback(Action callback)
		{
			if (HasStarted)
				callback();
			else
				callbacks.Add(callback);
		}

		public void StartCamera()
		{
			HasStarted = true;
			Console.WriteLine("Vuforia started");
			foreach (Action callback in callbacks.ToArray())
				if (!(callback.Target is UnityEngine.Object owner) || owner)
					callback();
			callbacks.Clear();
		}
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance { get; } = new CameraDevice();
		public FocusMode Mode { get; internal set; }

		// A mode is set only once the camera has started.
		public bool SetFocusMode(FocusMode mode)
		{
			if (!VuforiaARController.Instance.HasStarted)
			{
				Console.WriteLine("CameraDevice: focus mode " + mode + " not set, the camera has not started");
				return false;
			}
			Mode = mode;
			Console.WriteLine("CameraDevice: focus mode " + mode);
			return true;
		}
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : UnityEngine.MonoBehaviour
	{
		public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public Status CurrentStatus { get; private set; }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			handlers.Add(handler);
		}

		public void ReportStatus(Status newStatus)
		{
			Status previous = CurrentStatus;
			CurrentStatus = newStatus;
			Console.WriteLine("Tracking " + name + ": " + previous + " -> " + newStatus);
			foreach (ITrackableEventHandler handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public class TargetSearchResult
	{
		public string MetaData;
	}

	public interface ICloudRecoEventHandler
	{
		void OnNewSearchResult(TargetSearchResult targetSearchResult);
	}

	public class CloudRecoBehaviour : UnityEngine.MonoBehaviour
	{
		readonly List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();
		bool mEnabled = true;

		public bool CloudRecoEnabled
		{
			get { return mEnabled; }
			set { mEnabled = value; Console.WriteLine("Cloud recognition " + (value ? "scanning" : "paused")); }
		}

		public void RegisterEventHandler(ICloudRecoEventHandler handler)
		{
			handlers.Add(handler);
		}

		// A recognised target reaches the handlers only while scanning.
		public void ReportResult(string metaData)
		{
			if (!mEnabled)
			{
				Console.WriteLine("Cloud recognition is paused: " + metaData + " ignored");
				return;
			}
			foreach (ICloudRecoEventHandler handler in handlers.ToArray())
				handler.OnNewSearchResult(new TargetSearchResult { MetaData = metaData });
		}
	}
}
