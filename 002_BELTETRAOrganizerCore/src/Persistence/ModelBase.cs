/*
 * Base class for models identified by a Guid, which is generated when none is given. As with
 * Entity, equality and the hash code follow the runtime type and the Id, but only derived classes
 * can change the Id.
 */
using System;

namespace BELTETRA.Organizer.Core.Persistence
{
	public abstract class ModelBase
	{
		protected Guid id;

		public ModelBase()
		{
			id = Guid.NewGuid();
		}

		public ModelBase(Guid id)
		{
			this.id = id;
		}

		public virtual Guid Id
		{
			get
			{
				return this.id;
			}
			protected set
			{
				this.id = value;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null || !GetType().Equals(obj.GetType()))
			{
				return false;
			}

			return this.id.Equals(((ModelBase)obj).Id);
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}
	}
}
