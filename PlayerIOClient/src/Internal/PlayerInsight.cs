/*
 * Holds a snapshot of player insight state and sends insight calls through a Channel.
 * PlayersOnline and GetSegment read only the held snapshot and make no request. Refresh and
 * SetSegments swap in the state the channel returns before calling the success callback. The
 * tracking methods pass through to the channel and leave the snapshot as it is.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
		internal class PlayerInsight : PlayerIOClient.PlayerInsight
		{
			internal Channel Channel;
			
			/// <summary>
			/// Copies the array into a new list; a null array stays null.
			/// </summary>
			internal static List<string> GetSegments(string[] playerInsightSegments) {
				if (playerInsightSegments != null) {
					return new List<string>(playerInsightSegments);
				} else {
					return null;
				}
			}
			
			private Channel.PlayerInsightState state;
			
			public PlayerInsight(Channel channel, Channel.PlayerInsightState state)
			{
				this.Channel = channel;
				this.state = state;
			}
			
			public override int PlayersOnline {
				get {
					// A value of -1 means this connection lacks read rights, so it throws; any
					// other value is returned as is.
					if (state.PlayersOnline == -1) {
						throw new PlayerIOError(ErrorCode.AccessDenied, "The current connection does not have the rights required to read the playersonline variable.");
					} else {
						return state.PlayersOnline;
					}
				}
			}
			
			/// <summary>
			/// Scans the segment pairs in order and returns the first one whose key matches;
			/// returns null if there are no segments or no key matches.
			/// </summary>
			public override string GetSegment(string segmentGroup) {
				if (state.Segments != null) {
					foreach (Channel.KeyValueItem input in state.Segments) {
						if(input.Key == segmentGroup) {
							return input.Value;
						}
					}
				}
				return null;
			}
			
			public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback) {
				// The state is stored before the callback runs, so the callback sees the new
				// values; on error the old snapshot stays.
				Channel.PlayerInsightRefresh(delegate(Channel.PlayerInsightState state) { 
					this.state = state; 
					if(successCallback != null) successCallback();
				}, errorCallback);
			}
			
			public override void SetSegments(string[] playerInsightSegments, Callback successCallback, Callback<PlayerIOError> errorCallback) {
				Channel.PlayerInsightSetSegments(PlayerIOClient.Internal.PlayerInsight.GetSegments(playerInsightSegments), delegate(Channel.PlayerInsightState state) { 
					this.state = state; 
					if(successCallback != null) successCallback();
				}, errorCallback);
			}
			
			public override void TrackInvitedBy(string invitingUserId, string invitationChannel, Callback successCallback, Callback<PlayerIOError> errorCallback) {
				Channel.PlayerInsightTrackInvitedBy(invitingUserId, invitationChannel, successCallback, errorCallback);
			}
			
			public override void TrackEvent(string eventType, int value, Callback successCallback, Callback<PlayerIOError> errorCallback) {	
				// One event becomes a one-element list, the form the channel call takes.
				Channel.PlayerInsightTrackEvents(new List<Channel.IngestMetricEvent> {
					new Channel.IngestMetricEvent { EventType=eventType, Value=value }
				}, 
				successCallback, errorCallback);
			}
			
			public override void TrackExternalPayment(string currency, int amount, Callback successCallback, Callback<PlayerIOError> errorCallback) {
				Channel.PlayerInsightTrackExternalPayment(currency, amount, successCallback, errorCallback);
			}
		}
}
