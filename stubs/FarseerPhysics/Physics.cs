// Stand-in for the Farseer physics library (not available here); only what the game and the engine
// stand-in call. Bodies keep a position and a velocity; impulses change the velocity; each step
// applies gravity and damping to dynamic, enabled bodies and moves them. No collisions are solved.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x; Y = y;
        }

        public static Vector2 Zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator *(Vector2 a, float s) => new Vector2(a.X * s, a.Y * s);

        public static implicit operator Vector2(OpenTK.Vector2 v) => new Vector2(v.X, v.Y);
        public static implicit operator OpenTK.Vector2(Vector2 v) => new OpenTK.Vector2(v.X, v.Y);
    }
}

namespace FarseerPhysics
{
    /// <summary>Converts between display pixels and simulation units.</summary>
    public static class ConvertUnits
    {
        private static float _DisplayUnitsPerSimUnit = 100f;

        public static void SetDisplayUnitToSimUnitRatio(float displayUnitsPerSimUnit)
        {
            _DisplayUnitsPerSimUnit = displayUnitsPerSimUnit;
        }

        public static float ToSimUnits(float displayUnits) => displayUnits / _DisplayUnitsPerSimUnit;
        public static Vector2 ToSimUnits(Vector2 displayUnits) => displayUnits * (1f / _DisplayUnitsPerSimUnit);
        public static Vector2 ToDisplayUnits(Vector2 simUnits) => simUnits * _DisplayUnitsPerSimUnit;
    }
}

namespace FarseerPhysics.Dynamics
{
    using FarseerPhysics.Dynamics.Contacts;

    [Flags]
    public enum Category { Cat1 = 1, Cat2 = 2, All = int.MaxValue }

    public enum BodyType { Static, Dynamic }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public class Body
    {
        public BodyType BodyType { get; set; }
        public bool Enabled { get; set; } = true;
        public float AngularDamping { get; set; }
        public float LinearDamping { get; set; }
        public float Friction { get; set; }
        public float Restitution { get; set; }
        public float Rotation { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 LinearVelocity { get; set; }

        /// <summary>Every body has unit mass here.</summary>
        public void ApplyLinearImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse;
        }
    }

    public class Fixture
    {
        internal Fixture(Body body, float radius)
        {
            Body = body;
            Radius = radius;
        }

        public Body Body { get; }
        public float Radius { get; }
        public object UserData { get; set; }
        public Category CollisionCategories { get; set; } = Category.Cat1;
        public Category CollidesWith { get; set; } = Category.All;
#pragma warning disable CS0067 // no collisions are solved here, so the event is never raised
        public event OnCollisionEventHandler OnCollision;
#pragma warning restore CS0067
    }

    public class World
    {
        private readonly List<Body> _Bodies = new List<Body>();

        public World(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }

        public Fixture CreateFixture(Vector2 position, float radius)
        {
            var body = new Body { Position = position };
            _Bodies.Add(body);
            return new Fixture(body, radius);
        }

        public void RemoveBody(Body body)
        {
            _Bodies.Remove(body);
        }

        /// <summary>
        /// Rotation is never changed by a step, while Farseer also integrates angular velocity with
        /// AngularDamping.
        /// </summary>
        public void Step(float seconds)
        {
            foreach (var body in _Bodies)
            {
                if (body.BodyType != BodyType.Dynamic || !body.Enabled)
                {
                    continue;
                }
                body.LinearVelocity = (body.LinearVelocity + Gravity * seconds) * (1f / (1f + seconds * body.LinearDamping));
                body.Position += body.LinearVelocity * seconds;
            }
        }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact { }
}
