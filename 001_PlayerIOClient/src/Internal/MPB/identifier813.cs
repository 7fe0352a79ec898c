namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// The wire types of WireType under the name the channel's generated messages use, with the
	/// same values. The messages name it with its namespace, so it can't be a using alias; the
	/// reader and writer take either form.
	/// </summary>
	public enum identifier813 : uint {
		Varint = WireType.Varint,
		Fixed64 = WireType.Fixed64,
		LengthDelimited = WireType.LengthDelimited,
		StartGroup = WireType.StartGroup,
		EndGroup = WireType.EndGroup,
		Fixed32 = WireType.Fixed32
	}
}
