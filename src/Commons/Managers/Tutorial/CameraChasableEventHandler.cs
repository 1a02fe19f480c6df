namespace Commons.Managers.Tutorial {
	/// <summary>
	/// Raised when the tutorial camera has reached what it was following.
	/// </summary>
	public delegate void CameraChasableEventHandler(object sender, BasicEventArgs e);
}
