/*
 * Cooldown timer set from a chosen duration and counted down in local time derived from server
 * time. The reported remaining time is zero when the actor or its damage controller is missing,
 * its health ratio is below the threshold, no timer is running, or the timer has expired.
 */
using System;

using Game.Actor;
using Game.Common;
using Game.Damage;

namespace Game.Match
{
    public class CooldownPolicy : ICooldownPolicy
    {
        public CooldownPolicy(float healthTreshold, TimeSpan[] timers)
        {
            _healthTreshold = healthTreshold;
            _timers = timers;
        }

        void ICooldownPolicy.StartTimer(int index)
        {
            // An out-of-range index stops any running cooldown by resetting the timestamp to the
            // "not started" value.
            if (index < 0 || index >= _timers.Length)
            {
                _timestamp = DateTime.MinValue;
            }
            else
            {
                DateTime serverTime = ServerTimeUtils.LocalTimeFromServerTime();
                _timestamp = serverTime.Add(_timers[index]);
            }
        }

        float ICooldownPolicy.GetCooldown(IActor mechActor)
        {
            if (mechActor == null)
            {
                return 0f;
            }

            IDamageController health = Iface.FindIface<IDamageController>(mechActor);
            if (health == null)
            {
                return 0f;
            }

            // Below the threshold fraction of maximum health, no cooldown applies.
            if (health.hp / health.maxHP < _healthTreshold)
            {
                return 0f;
            }
            if (_timestamp == DateTime.MinValue)
            {
                return 0f;
            }

            DateTime local = ServerTimeUtils.LocalTimeFromServerTime();
            if (local > _timestamp)
            {
                return 0f;
            }

            // Remaining seconds until the stored end time, always positive at this point.
            return (float)(_timestamp - local).TotalSeconds;
        }

        private readonly float _healthTreshold;
        private readonly TimeSpan[] _timers;
        private DateTime _timestamp = DateTime.MinValue;
    }
}
