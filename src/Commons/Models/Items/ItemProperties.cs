namespace Commons.Models.Items {
	/// <summary>
	/// Keys of an item definition's view data.
	/// </summary>
	public static class ItemProperties {
		/// <summary>
		/// Id of the sound an animal makes now and then.
		/// </summary>
		public const string AmbientSound = "ambientSound";
	}
}
