/*
 * Protobuf message holding three score totals. Fields 1 and 2 are marked required and field 3 is
 * optional; the parameterless constructor leaves all three at zero.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1
{
	[ProtoContract]
	public class ActivityScores
	{
        public ActivityScores() { }

        public ActivityScores(int currentWeekScores, int previousWeekScores, int sevenDaysScores)
        {
            CurrentWeekScores = currentWeekScores;
            PreviousWeekScores = previousWeekScores;
            SevenDaysScores = sevenDaysScores;
        }

		[ProtoMember(1, IsRequired = true)]
		public int CurrentWeekScores { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public int PreviousWeekScores { get; set; }

        [ProtoMember(3)]
        public int SevenDaysScores { get; set; }
	}
}
