/*
 * Base class for persisted entities identified by a Guid, which is generated when none is given.
 * Two entities are equal when their runtime types match and their Ids are equal, and the hash code
 * is taken from the Id.
 */
using System;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Persistence
{
	public abstract class Entity
	{
		protected Guid id;

		public Entity()
		{
			this.id = Guid.NewGuid();
		}

		public Entity(Guid id)
		{
			this.id = id;
		}

		public virtual Guid Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public override bool Equals(object obj)
		{
			// An instance of a derived type never equals an instance of its base type or of a
			// sibling type, even when the Ids are the same.
			if (obj == null || !this.GetType().Equals(obj.GetType()))
			{
				return false;
			}

			return this.id.Equals(((Entity)obj).Id);
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}
	}
}
