namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		/// <summary>
		/// How SaveObjectChanges (88) locks the objects it changes; field 1 of ObjectBulkRequest,
		/// sent as an int32 and left out for NoLocks, so NoLocks is 0.
		/// </summary>
		public enum LockType {
			NoLocks = 0,
			LockAll = 1
		}
	}
}
