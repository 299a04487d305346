// Stand-in for the Unity engine (UnityEngine), not the engine: rigid bodies moved by forces and
// gravity each fixed step. Contact detection is not rebuilt: the host says what a body touches.
using System;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezeRotationX = 16,
		FreezeRotationZ = 64
	}

	public class Rigidbody : Component {
		/// <summary>The most a body spins, in radians a second, as the engine caps it by default.</summary>
		const float MaxAngularVelocity = 7;
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		/// <summary>The surface that the host says the body rests on.</summary>
		public Collider contact;
		Vector3 force, torque;

		public void AddRelativeForce(Vector3 relativeForce) {
			force += transform.rotation * relativeForce;
		}

		public void AddRelativeTorque(float x, float y, float z) {
			torque += transform.rotation * new Vector3(x, y, z);
		}

		/// <summary>The host: the body touches the surface and rests on it from now on.</summary>
		public void Land(Collider surface) {
			contact = surface;
			Physics.Contact("OnCollisionEnter", collider, surface);
		}

		/// <summary>The body leaves the surface it rests on.</summary>
		public void Leave() {
			Collider surface = contact;
			contact = null;
			Physics.Contact("OnCollisionExit", collider, surface);
		}

		internal void Step(float dt) {
			velocity += (force / mass + Physics.gravity) * dt;
			angularVelocity += torque / mass * dt;
			force = torque = Vector3.zero;
			if((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			if(angularVelocity.magnitude > MaxAngularVelocity) angularVelocity = angularVelocity.normalized * MaxAngularVelocity;
			if(contact != null && velocity.y < 0) velocity.y = 0;
			transform.position += velocity * dt;
			if(angularVelocity.magnitude > 0) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt, angularVelocity) * transform.rotation;
			if(contact == null) return;
			if(velocity.y > 0) Leave();
			else Physics.Contact("OnCollisionStay", collider, contact);
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;

		public Collision(Collider collider) {
			this.collider = collider;
		}
	}

	public static class Physics {
		public static Vector3 gravity;

		/// <summary>Each of the two gets the message with the other's collider.</summary>
		public static void Contact(string message, Collider a, Collider b) {
			a.SendMessage(message, new Collision(b));
			b.SendMessage(message, new Collision(a));
		}

		/// <summary>The two pass through each other: each gets OnTriggerEnter with the other.</summary>
		public static void Trigger(Collider a, Collider b) {
			a.SendMessage("OnTriggerEnter", b);
			b.SendMessage("OnTriggerEnter", a);
		}
	}
}
