using System;
using System.Runtime.Serialization;

using sz.SimConnectUtils;
using sz.Utils;

namespace sz.SimObjects
{
    /// <summary>
    /// An object that the program creates in the simulator (through SimConnectHandler.Current) and
    /// removes again. A copy or a deserialized object is not in the simulator.
    /// </summary>
    [Serializable]
    public class SimObjCrea : SimObjBase
    {
        protected bool _onGround;
        [NonSerialized]
        protected int _objectId;
        [NonSerialized]
        private int _connection;

        /// <summary>An object in the air, level.</summary>
        public SimObjCrea(string pTitle, double pLatitude, double pLongitude, double pHeading, double pAltitude)
            : this(pTitle, new PosAbs(pLatitude, pLongitude, pAltitude, pHeading, 0d, 0d), false)
        {
        }

        public SimObjCrea(string pTitle, PosAbs pPos, bool pOnGround)
            : base(pTitle)
        {
            base.PosSet = pPos;
            _onGround = pOnGround;
        }

        public bool onGround
        {
            get { return _onGround; }
        }

        /// <summary>Created only while the connection it was created in lasts.</summary>
        public override Status status
        {
            get
            {
                SimConnectHandler h = SimConnectHandler.Current;
                if (base.status == Status.Created &&
                    (h == null || h.status != SimConnectHandler.Status.connected || h.ConnectionCount != _connection))
                    return Status.NotCreated;
                return base.status;
            }
            protected set { base.status = value; }
        }

        public override PosAbs? FSPos
        {
            get { return status == Status.Created ? _fsPos : null; }
        }

        /// <summary>Creates the object at Pos; true if it is (now) in the simulator.</summary>
        public virtual bool createInFS()
        {
            if (status == Status.Created)
                return true;
            SimConnectHandler handler = SimConnectHandler.Current;
            if (status == Status.Disabled || !Pos.HasValue || handler == null)
                return false;
            int id = handler.createSimObject(_title, Pos.Value, _onGround);
            if (id == 0)
                return false;
            _objectId = id;
            _connection = handler.ConnectionCount;
            _fsPos = Pos;
            status = Status.Created;
            return true;
        }

        /// <summary>Removes the object from the simulator, if it is there.</summary>
        public virtual void removeFromFS()
        {
            if (status == Status.Created)
                SimConnectHandler.Current.removeSimObject(_objectId);
            _objectId = 0;
            _fsPos = null;
            if (base.status == Status.Created)
                status = Status.NotCreated;
        }

        /// <summary>Sets position and attitude; a created object moves in the simulator.</summary>
        public override PosAbs PosSet
        {
            set
            {
                base.PosSet = value;
                if (status == Status.Created)
                {
                    SimConnectHandler.Current.setSimObjectPos(_objectId, value);
                    _fsPos = value;
                }
            }
        }

        public override object Clone()
        {
            SimObjCrea copy = (SimObjCrea)base.Clone();
            copy.Detach();
            return copy;
        }

        private void Detach()
        {
            _objectId = 0;
            _fsPos = null;
            if (_status == Status.Created)
                _status = Status.NotCreated;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext pContext)
        {
            Detach();
        }
    }

    /// <summary>A created object with a full attitude, in the air or on the ground.</summary>
    [Serializable]
    public class SimObjCreaAlt : SimObjCrea
    {
        public SimObjCreaAlt(string pTitle, double pLatitude, double pLongitude, double pHeading,
            double pPitch, double pBank, double pAltitude, bool pOnGround)
            : base(pTitle, new PosAbs(pLatitude, pLongitude, pAltitude, pHeading, pPitch, pBank), pOnGround)
        {
        }
    }
}
