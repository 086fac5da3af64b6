using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A beam weapon: each shot casts a ray up to maxRange, what the ray hits on the damage layers
	/// takes the weapon's damage, and the beam's mesh is drawn to the hit (or the full range) and
	/// stays visible for energyMeshDeactivationDelay seconds. Subclasses build the mesh.
	/// </summary>
	public abstract class EnergyMeshWeapon : UpdatableShootingWeapon
	{
		[SerializeField]
		private MeshFilter _meshFilter;
		[SerializeField]
		private Renderer _meshRenderer;
		[SerializeField]
		private float _energyMeshDeactivationDelay = 0.2f;
		[SerializeField]
		private LayerMask _collisionLayerMask = -1;
		[SerializeField]
		private LayerMask _damageLayerMask = -1;

		private Mesh _mesh;
		private bool _meshShown;
		private float _meshHideTime;

		public LayerMask CollisionLayerMask
		{
			get { return _collisionLayerMask; }
		}

		public LayerMask DamageLayerMask
		{
			get { return _damageLayerMask; }
		}

		public float energyMeshDeactivationDelay
		{
			get { return _energyMeshDeactivationDelay; }
		}

		/// <summary>
		/// The mesh is built here, once the balance has set maxRange.
		/// </summary>
		public override void OnActorStart()
		{
			base.OnActorStart();
			_mesh = new Mesh();
			_mesh.MarkDynamic();
			if (_meshFilter != null)
			{
				_meshFilter.sharedMesh = _mesh;
			}

			InitEnergyMesh(_mesh);
			SetEnergyMeshDeactivationDelay(_energyMeshDeactivationDelay);
			SetMeshVisible(false);
		}

		public override void DoUpdate()
		{
			base.DoUpdate();
			if (_meshShown && Time.time >= _meshHideTime)
			{
				_meshShown = false;
				SetMeshVisible(false);
				UnrequireUpdate();
			}
		}

		protected virtual void SetEnergyMeshDeactivationDelay(float value)
		{
			_energyMeshDeactivationDelay = value;
		}

		protected abstract void InitEnergyMesh(Mesh mesh);

		protected abstract void UpdateEnergyMesh(float length, Mesh mesh);

		/// <summary>
		/// The beam stops at the first collider on the collision layers.
		/// </summary>
		protected override void MakeShot()
		{
			base.MakeShot();

			float length = maxRange;
			RaycastHit hit;
			if (Physics.Raycast(lastShotPosition, lastShotDirection, out hit, maxRange, _collisionLayerMask))
			{
				length = hit.distance;
				var hitable = Iface.FindIface<IHitable>(hit.collider.gameObject);
				if (hitable != null)
				{
					ProcessHit(hitable, ref hit);
				}
			}

			if (_mesh != null)
			{
				UpdateEnergyMesh(length, _mesh);
				SetMeshVisible(true);
			}

			_meshHideTime = Time.time + _energyMeshDeactivationDelay;
			if (!_meshShown)
			{
				_meshShown = true;
				RequireUpdate();
			}
		}

		protected virtual void ProcessHit(IHitable hitable, ref RaycastHit hit)
		{
			var damageController = hitable.damageController;
			if (damageController == null || ((1 << hit.collider.gameObject.layer) & _damageLayerMask) == 0)
			{
				return;
			}

			damageController.InflictServerDamage(new HitDamageInfo
			{
				damage = CalculateDamageValue(hitable, lastShotPosition, hit),
				causer = this,
				serverShotTime = ServerShotTime(),
				point = hit.point,
				hitable = hitable
			});
		}

		/// <summary>
		/// The weapon's damage; subclasses scale it by the hit.
		/// </summary>
		protected virtual float CalculateDamageValue(IHitable hitable, Vector3 origin, RaycastHit hit)
		{
			return Damage;
		}

		private void SetMeshVisible(bool visible)
		{
			if (_meshRenderer != null)
			{
				_meshRenderer.enabled = visible;
			}
		}
	}
}
