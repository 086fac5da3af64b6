/*
 * Base for weapons that fire a scheduled number of shots, spend ammo and reload over time. Setting
 * scheduledShotCount above zero takes an update reference through RequireUpdate, so the subclass's
 * StartUpdate drives DoUpdate, which calls TryShot until the count is used up. MakeShot spends
 * ammo, lowers the count and releases the reference at zero. Shooting locks are counted and park
 * _nextShotMinTime at float.MaxValue, keeping the real time aside until the last unlock. Reload
 * sets a target amount of ammo and an end time, and a single coroutine adds ammo per tick until
 * the target is reached, optionally holding a shooting lock meanwhile.
 */
using System;
using Game.Secure;
using UnityEngine;

namespace Game.Weapon
{
	public abstract class ShootingWeapon : Weapon, IShootingWeapon
	{
        protected Vector3 lastShotPosition;
        protected Vector3 lastShotDirection;
        /// <summary>
        /// Tolerance added to the stored thresholds and used to decide when a reload has reached
        /// its target, so float rounding does not miss an exact match.
        /// </summary>
        const float AmmoPrecision = 0.001f;

		protected Transform transform
		{
			get;
			private set;
		}

        [SerializeField]
        protected float _shotInterval;

        [SerializeField]
        protected float _ammoConsumptionPerShot;

#pragma warning disable 0649
        [SerializeField]
        private float _ammoCapacity;

        /// <summary>
        /// This field and _lowAmmoThreshold hold the configured value plus AmmoPrecision, added by
        /// ApplyBalance or the property setters, so ammo &lt;= threshold still holds when ammo
        /// equals the configured value up to rounding.
        /// </summary>
        [SerializeField]
        private float _autoReloadAmmoThreshold;

        [SerializeField]
        private float _lowAmmoThreshold;
#pragma warning restore 0649

        /// <summary>
        /// Wait used for every reload tick: the reload interval plus the start delay, rebuilt
        /// whenever the interval changes.
        /// </summary>
        YieldInstruction _reloadIntervalInstruction;
        /// <summary>
        /// Set when ReloadingCoroutine starts and reset to 0 when it ends; 0 means no reload
        /// coroutine is running.
        /// </summary>
        float _nextReloadTime;

        [SerializeField]
        private float _reloadInterval;

        [SerializeField]
        private float _reloadAmmoPerInterval;

        [SerializeField]
        private bool _isReloadLockShooting;

        [SerializeField]
        private float _maxRange;

        /// <summary>
        /// Remaining shots to fire, together with the server time of the request.
        /// </summary>
        private Shots _scheduledShotCount;

		protected float _nextShotMinTime;
		/// <summary>
		/// Holds the next allowed shot time while shooting is locked.
		/// </summary>
		private float _savedNextShotMinTime;

		/// <summary>
		/// Count of callers that need per-frame updates; StartUpdate and StopUpdate run only when
		/// it moves from 0 to 1 and from 1 to 0.
		/// </summary>
		private int _updateRequireCount;
		private int _shootingLockCount;

        private SecureFloat _ammo = new SecureFloat();

#pragma warning disable 0649
        [SerializeField]
        private int _shotCounterIncrement = 1;

        [SerializeField]
        private float _delayReloadingStartTime;
#pragma warning restore 0649

        /// <summary>
        /// True while a reload holds one of the shooting locks, so each reload releases exactly the
        /// one lock it took.
        /// </summary>
        private bool _isShootingLockedByReload;

		protected ShootingWeapon()
		{
		}

		protected void RequireUpdate()
		{
			if (_updateRequireCount++ == 0)
			{
				StartUpdate();
			}
		}

		/// <summary>
		/// An extra release at zero does not call StopUpdate: the post-decrement compares 0 with 1,
		/// and the clamp then undoes the -1.
		/// </summary>
		protected void UnrequireUpdate()
		{
			if (_updateRequireCount-- == 1)
			{
				StopUpdate();
			}

			if (_updateRequireCount < 0)
			{
				_updateRequireCount = 0;
			}
		}

#region IShootingWeapon

		public virtual float shotInterval
		{
			get
			{
				return _shotInterval;
			}
			set
			{
				_shotInterval = value;
			}
		}

		public float nextShotMinTime
		{
			get
			{
				return _nextShotMinTime;
			}
			set
			{
				// While locked, the new time is kept aside and takes effect on the last
				// UnlockShooting, instead of overwriting the float.MaxValue that blocks firing.
				if (0 < shootingLockCount)
				{
					_savedNextShotMinTime = value;
				}
				else
				{
					_nextShotMinTime = value;
				}
			}
		}

		public int shotCounter
		{
			get;
			set;
		}

		public int shotCounterIncrement
		{
			get
			{
				return _shotCounterIncrement;
			}
			set
			{
				_shotCounterIncrement = value;
			}
		}

        public void GetLastShotMetrics(out Vector3 shotPosition, out Vector3 shotDirection)
        {
            shotPosition = lastShotPosition;
            shotDirection = lastShotDirection;
        }

		/// <summary>
		/// Retries on every update while shots remain; TryShot may decline because of ammo, timing
		/// or a listener.
		/// </summary>
		public virtual void DoUpdate()
		{
			if (0 < _scheduledShotCount.count)
			{
				TryShot();
			}
		}
		
		public event System.Action<IShootingWeapon> DidShotEvent;

        public event WillShotDelegate WillShotEvent;

        protected virtual void TryShot()
		{
            // Ammo must cover a whole shot; for example, 0.5 left with 1 per shot blocks firing
            // until a reload.
            if (this.ammo < _ammoConsumptionPerShot)
            {
                return;
            }

            if (Time.time < _nextShotMinTime)
			{
				return;
			}

            // A listener that sets the flag to true cancels this attempt; the count is untouched,
            // so the next DoUpdate tries again.
            if (WillShotEvent != null)
            {
                bool shot = false;
                WillShotEvent(ref shot, this);
                if (shot)
                {
                    return;
                }
            }

			// The interval counts from this attempt: with interval 0.2, a shot at 10.05 allows the
			// next one at 10.25.
			_nextShotMinTime = Time.time + this.shotInterval;

            PrepareShotMetrics();

			MakeShot();
        }

        protected virtual void PrepareShotMetrics()
        {
            lastShotPosition = transform.position;
            lastShotDirection = transform.forward;
        }  

		/// <summary>
		/// Spends ammo and advances shotCounter and the scheduled count by the same increment, then
		/// raises events. When the count runs out it is clamped to 0, the update reference is
		/// released, and ShootingStateChangedEvent reports true to mark that firing ended it.
		/// Reaching the auto-reload threshold starts a full Reload if none is running.
		/// </summary>
		protected virtual void MakeShot()
		{
            ammo -= _ammoConsumptionPerShot;

			shotCounter += _shotCounterIncrement;

			// With increment 3 and 2 shots left the count becomes -1 and is clamped to 0.
			_scheduledShotCount.count -= _shotCounterIncrement;
			if (_scheduledShotCount.count <= 0)
			{
				_scheduledShotCount.count = 0;
				UnrequireUpdate();
				if (ShootingStateChangedEvent != null)
				{
					ShootingStateChangedEvent(_scheduledShotCount.count, true, this);
				}
			}

            if (DidShotEvent != null)
            {
                DidShotEvent(this);
            }

			if (!isReloading && ammo <= _autoReloadAmmoThreshold)
			{
                Reload();
            }

            if (LowAmmoEvent != null && ammo <= _lowAmmoThreshold)
            {
                LowAmmoEvent(this);
            }
		}

		public int shootingLockCount
		{
			get
			{
				return _shootingLockCount;
			}
		}

		/// <summary>
		/// Only the first lock saves the pending shot time and blocks firing; nested locks only add
		/// to the count.
		/// </summary>
		public void LockShooting()
		{
			if (++_shootingLockCount == 1)
			{
				_savedNextShotMinTime = _nextShotMinTime;
				_nextShotMinTime = float.MaxValue;
				if (LockShootingEvent != null)
				{
					LockShootingEvent(true, this);
				}
			}
		}

		/// <summary>
		/// Only the last unlock restores timing, never earlier than now: a saved 5.0 gives 7.0 when
		/// unlocked at 7.0, and stays 5.0 when unlocked at 4.0.
		/// </summary>
		public void UnlockShooting()
		{
			if (--_shootingLockCount == 0)
			{
				float now = Time.time;

				if (_savedNextShotMinTime < now)
				{
					_nextShotMinTime = now;
				}
				else
				{
					_nextShotMinTime = _savedNextShotMinTime;
				}

				if (LockShootingEvent != null)
				{
					LockShootingEvent(false, this);
				}
			}
		}

		public event System.Action<bool, IShootingWeapon> LockShootingEvent;

		public int ServerShotTime()
		{
			return _scheduledShotCount.serverShotTime;
		}

		public int scheduledShotCount
		{
			get
			{
				return _scheduledShotCount.count;
			}
			set
			{
				SetScheduledShotCount(value);
			}
		}

        /// <summary>
        /// Stamps the request with the Photon server time in whole seconds, or 0 without a
        /// networking peer; 123456789 ms becomes 123456.
        /// </summary>
        protected virtual void SetScheduledShotCount(int value)
        {
            int shotTime = 0;
            if(PhotonNetwork.networkingPeer != null)
            {
                shotTime = (int)((uint)PhotonNetwork.networkingPeer.ServerTimeInMilliSeconds / 1000.0);
            }
            SetScheduledShotCount(value, shotTime);
		}

		/// <summary>
		/// Only a change between no shots and some shots takes or releases the update reference and
		/// raises ShootingStateChangedEvent with false. A positive count changed to another
		/// positive count is just stored. This keeps exactly one reference held while the count is
		/// positive, matching the release in MakeShot.
		/// </summary>
		public virtual void SetScheduledShotCount(int value, int serverTime)
		{
			int oldValue = _scheduledShotCount.count;

			_scheduledShotCount.serverShotTime = serverTime;
			_scheduledShotCount.count = value;

			if (value <= 0)
			{
				if (0 < oldValue)
				{
					UnrequireUpdate();

					if (ShootingStateChangedEvent != null)
					{
						ShootingStateChangedEvent(value, false, this);
					}
				}
			}
			else
			{
				if (oldValue <= 0)
				{
					float now = Time.time;
					// A past time is raised to now; the float.MaxValue of a locked weapon is left
					// in place.
					if (_nextShotMinTime < now)
					{
						_nextShotMinTime = now;
					}
					RequireUpdate();

					if (ShootingStateChangedEvent != null)
					{
						ShootingStateChangedEvent(value, false, this);
					}
				}
			}
		}

		public void UpdateShotTime(int serverTime)
		{
			_scheduledShotCount.serverShotTime = serverTime;
		}

		public event System.Action<int, bool, IShootingWeapon> ShootingStateChangedEvent;

        /// <summary>
        /// Stored in a SecureFloat; the private setter means only firing, reloading and
        /// ApplyBalance change it.
        /// </summary>
        public float ammo
        {
            get
            {
                return _ammo.Value;
            }
            private set
            {
                _ammo.Value = value;
            }
        }

        public float ammoConsumptionPerShot
        {
            get
            {
                return _ammoConsumptionPerShot;
            }
            set
            {
                _ammoConsumptionPerShot = value;
            }
        }

        public float ammoCapacity
        {
            get
            {
                return _ammoCapacity;
            }
            set
            {
                _ammoCapacity = value;
            }
        }

        public bool isReloading
        {
            get;
            private set;
        }

        public float reloadInterval
        {
            get
            {
                return _reloadInterval;
            }
            // Recomputes seconds per ammo and the tick wait; an interval of 2 with 4 ammo per
            // interval gives 0.5 s per ammo.
            set
            {
                reloadDurationPerAmmo = value / _reloadAmmoPerInterval;
                _reloadInterval = value;
                _reloadIntervalInstruction = new WaitForSeconds(value + _delayReloadingStartTime);
            }
        }

        public float reloadAmmoPerInterval
        {
            get
            {
                return _reloadAmmoPerInterval;
            }
            // Recomputes seconds per ammo from the current interval.
            set
            {
                reloadDurationPerAmmo = _reloadInterval / value;
                _reloadAmmoPerInterval = value;
            }
        }

        public float reloadDurationPerAmmo
        {
            get;
            private set;
        }

        public float ammoAfterReloadComplete
        {
            get;
            private set;
        }

        public float reloadingEndTime
        {
            get;
            private set;
        }

        public bool isReloadLockShooting
        {
            get
            {
                return _isReloadLockShooting;
            }
            set
            {
                _isReloadLockShooting = value;
            }
        }

        public bool isShootingLockedByReload
        {
            get
            {
                return _isShootingLockedByReload;
            }
        }

        /// <summary>
        /// Hides the AmmoPrecision offset kept in the field, so get returns what set received.
        /// </summary>
        public float autoReloadAmmoThreshold
        {
            get
            {
                return _autoReloadAmmoThreshold - AmmoPrecision;
            }
            set
            {
                _autoReloadAmmoThreshold = value + AmmoPrecision;
            }
        }

        public float lowAmmoThreshold
        {
            get
            {
                return _lowAmmoThreshold - AmmoPrecision;
            }
            set
            {
                _lowAmmoThreshold = value + AmmoPrecision;
            }
        }

        public event System.Action<IShootingWeapon> LowAmmoEvent;

        /// <summary>
        /// Reloads to full capacity with the configured shooting-lock setting.
        /// </summary>
        public void Reload()
        {
            Reload(ammoCapacity, _isReloadLockShooting);
        }

        /// <summary>
        /// Reports the reload start after the start delay, with a zero ammo change.
        /// </summary>
        private System.Collections.IEnumerator ReloadingEventCoroutine(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            if (ReloadingEvent != null)
            {
                ReloadingEvent(true, false, 0f, this);
            }
        }


        /// <summary>
        /// Sets the ammo target and estimated end time, and starts or reuses the single reload
        /// coroutine. While already reloading, the end time moves by the change in target times
        /// seconds per ammo, never before the next tick. A fresh reload estimates from current
        /// ammo: going from 2 to 10 at 0.5 s per ammo from time 100 ends at 104. The lock flag is
        /// applied in both cases, so a reload holds at most one shooting lock.
        /// </summary>
        public virtual void Reload(float newAmmo, bool lockShooting)
        {
            if (isReloading)
            {
                reloadingEndTime += (newAmmo - ammoAfterReloadComplete) * reloadDurationPerAmmo;
                if (reloadingEndTime < _nextReloadTime)
                {
                    reloadingEndTime = _nextReloadTime;
                }

                ammoAfterReloadComplete = newAmmo;

                if (lockShooting)
                {
                    if (!_isShootingLockedByReload)
                    {
                        _isShootingLockedByReload = lockShooting;
                        LockShooting();
                    }
                }
                else if (_isShootingLockedByReload)
                {
                    _isShootingLockedByReload = false;
                    UnlockShooting();
                }
            }
            else
            {
                float now = Time.time;

                reloadingEndTime = now + (newAmmo - ammo) * reloadDurationPerAmmo;
                ammoAfterReloadComplete = newAmmo;
                isReloading = true;

                // With no coroutine running, one is started and the end is at least one full tick,
                // interval plus delay, away; otherwise the running coroutine is reused and the end
                // cannot precede its next tick.
                if (_nextReloadTime == 0)
                {
                    now += _reloadInterval + _delayReloadingStartTime;
                    if (reloadingEndTime < now)
                    {
                        reloadingEndTime = now;
                    }

                    StartCoroutine(ReloadingCoroutine());
                }
                else if (reloadingEndTime < _nextReloadTime)
                {
                    reloadingEndTime = _nextReloadTime;
                }

                if (lockShooting)
                {
                    if (!_isShootingLockedByReload)
                    {
                        _isShootingLockedByReload = true;
                        LockShooting();
                    }
                }
                else if (_isShootingLockedByReload)
                {
                    _isShootingLockedByReload = false;
                    UnlockShooting();
                }

                if (ReloadingEvent != null)
                {
                    StartCoroutine(ReloadingEventCoroutine(_delayReloadingStartTime));
                }
            }
        }

        /// <summary>
        /// Sets ammo at once, ends any reload and reports the change through ReloadingEvent. A
        /// running coroutine sees isReloading false on its next tick and stops, unless a reload was
        /// restarted in the meantime.
        /// </summary>
        public void ReloadImmediate(float newAmmo)
        {
            float reloadAmmoDelta = newAmmo - ammo;
            ammo = newAmmo;

            if (ReloadingEvent != null)
            {
                bool isReloading = this.isReloading;
                this.isReloading = false;
                ReloadingEvent(isReloading, false, reloadAmmoDelta, this);

                // A ReloadingEvent listener may start a new reload, so the reload lock is released
                // only if reloading is still off afterwards.
                if (isReloading && !this.isReloading && _isShootingLockedByReload)
                {
                    _isShootingLockedByReload = false;
                    UnlockShooting();
                }
            }
            else if (this.isReloading)
            {
                this.isReloading = false;

                if (_isShootingLockedByReload)
                {
                    _isShootingLockedByReload = false;
                    UnlockShooting();
                }
            }
        }

        public event Action<bool, bool, float, IShootingWeapon> ReloadingEvent;

		/// <summary>
		/// Each tick waits interval plus delay, adds _reloadAmmoPerInterval, and finishes by
		/// snapping to the target once within AmmoPrecision of it. With ammo 7, 2 per tick and
		/// target 8, the sum 9 passes 7.999, so ammo becomes 8 with a change of 1. The event
		/// receives the new and previous reloading states and the change; on finishing, the reload
		/// lock is released.
		/// </summary>
		private System.Collections.IEnumerator ReloadingCoroutine()
		{
			_nextReloadTime = Time.time + _reloadInterval;

			while (true)
			{
                yield return _reloadIntervalInstruction;

                bool wasReloading = this.isReloading;
				if (wasReloading)
				{
					float newAmmo = ammo + _reloadAmmoPerInterval;
					if (ammoAfterReloadComplete - AmmoPrecision <= newAmmo)
					{
						newAmmo = ammoAfterReloadComplete;
						isReloading = false;
					}

					float reloadAmmoDelta = newAmmo - ammo;
					ammo = newAmmo;

					if (ReloadingEvent != null)
					{
						ReloadingEvent(this.isReloading, wasReloading, reloadAmmoDelta, this);
					}

					if (!isReloading)
					{
						if (_isShootingLockedByReload)
						{
							_isShootingLockedByReload = false;
							UnlockShooting();
						}

						break;
					}
				}
				else
				{
					break;
				}
			}

			// Marks that no coroutine is running, so the next Reload starts one.
			_nextReloadTime = 0f;
		}

        public float maxRange
        {
            get
            {
                return _maxRange;
            }
        }
		#endregion

		#region Component

		/// <summary>
		/// Caches the Transform read by PrepareShotMetrics.
		/// </summary>
		protected virtual void Awake()
		{
            _ammo.UpdateKey();
			transform = GetComponent<Transform>();
		}
        /// <summary>
        /// Overrides only the values the balance provides, refills ammo to capacity, adds
        /// AmmoPrecision to both thresholds, and derives seconds per ammo and the tick wait. The
        /// threshold values taken from the balance or the serialized fields are treated as having
        /// no offset yet.
        /// </summary>
        public override void ApplyBalance(BattleMechs.Client.Message.balance.EquipBalance balance)
		{
			base.ApplyBalance (balance);
			if(balance != null)
			{
				_shotInterval = (float)(balance.ShotInterval ?? _shotInterval);
				_reloadInterval = (float)(balance.ReloadInterval ?? _reloadInterval);
				_reloadAmmoPerInterval = balance.ReloadAmmo ?? _reloadAmmoPerInterval;
                _maxRange = balance.MaxRange ?? _maxRange;
                _ammoCapacity = balance.Ammo ?? _ammoCapacity;
                _ammoConsumptionPerShot = balance.AmmoConsumption ?? _ammoConsumptionPerShot;
                _autoReloadAmmoThreshold = (float)(balance.AutoReloadAmmoThreshold ?? _autoReloadAmmoThreshold);
                _isReloadLockShooting = balance.ReloadLockShooting ?? _isReloadLockShooting;
            }

            ammo = ammoCapacity;

            _autoReloadAmmoThreshold += AmmoPrecision;
            _lowAmmoThreshold += AmmoPrecision;

            reloadDurationPerAmmo = _reloadInterval / _reloadAmmoPerInterval;
            _reloadIntervalInstruction = new WaitForSeconds(_reloadInterval + _delayReloadingStartTime);
        }

        protected abstract void StartUpdate();
		protected abstract void StopUpdate();
		
		/// <summary>
		/// Going through the scheduledShotCount setter releases the update reference and raises the
		/// state event if shots were pending.
		/// </summary>
		protected override void RemoveComponent()
		{
			scheduledShotCount = 0;

			base.RemoveComponent();
		}

		#endregion

		#region IActorDependent interface

		/// <summary>
		/// Cancels pending shots through the same setter path as RemoveComponent.
		/// </summary>
		public override void OnActorDeactivate()
		{
			base.OnActorDeactivate();

			scheduledShotCount = 0;
		}
		#endregion

		public Game.Equipment.IEquipment Equipment
		{
			get;
			set;
		}
	}
}
