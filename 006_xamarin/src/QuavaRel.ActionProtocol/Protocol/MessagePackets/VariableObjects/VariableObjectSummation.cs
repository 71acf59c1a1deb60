/*
 * Decodes a summation variable whose body layout depends on how its name starts: ENERGY, SERVICE,
 * SIMPLE and STATISTIC each select a different run of 64-bit fields, wrapped in a matching
 * summation-data object. The scaling and type fields shared by all four come first, and a final
 * timestamp comes last. Every timestamp read gets the same constant added before it is stored.
 * Encoding throws, so the class only decodes.
 */
using System;

using QuavaRel.ActionProtocol.Controller;
using QuavaRel.ActionProtocol.Controller.WP4000ValueObjects;
using QuavaRel.ActionProtocol.Exceptions;
using QuavaRel.ActionProtocol.Helpers;
using QuavaRel.ActionProtocol.Interfaces;

namespace QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects
{
    class VariableObjectSummation : IVariableObject, IByteSupplier
    {
        public static readonly String EnergyString = "ENERGY";
        public static readonly String ServiceString = "SERVICE";
        public static readonly String SimpleString = "SIMPLE";
        public static readonly String StatisticString = "STATISTIC";

        /// <summary>
        /// Applied to each energy reading; e.g. a wire value of 12 is stored as 1200.
        /// </summary>
        public static readonly int HektoConversion = 100;

        public VariableObjectSummation()
        {
        }

        /// <summary>
        /// Builds the object without a buffer; RawValue, CollectTimeStamp, SummationData and
        /// ObjectType keep their defaults.
        /// </summary>
        public VariableObjectSummation( int objId, string objectName, int scaleType, long scaleValue, int precision,
                                        int unitType, int valueType, long timestamp )
        {
            this.ObjectID = objId;
            this.ObejctName = objectName;
            this.ScaleType = scaleType;
            this.ScaleValue = scaleValue;
            this.Precision = precision;
            this.UnitType = unitType;
            this.ValueType = valueType;
            this.TimeStamp = timestamp;
        }

        public void GetBytes( ByteBuffer buffer )
        {
            throw new ActionNotSupportedException();
        }


        public int ScaleType { get; private set; }

        public long ScaleValue { get; private set; }

        public int Precision { get; private set; }

        public int UnitType { get; private set; }

        public int ValueType { get; private set; }

        public byte[] RawValue { get; private set; }

        public long TimeStamp { get; private set; }

        public long CollectTimeStamp { get; private set; }

        public IVariableObjectSummationData SummationData { get; private set; }

        public int ObjectType { get; private set; }

        public int ObjectID { get; private set; }

        public string ObejctName { get; private set; }

        public void UnmarshalMessage( ByteBuffer buffer, int objectId, string objectName )
        {
            this.ObejctName = objectName;
            this.ObjectID = objectId;
            // Fixed order: scale type byte, 32-bit scale value, then precision, unit and value
            // type bytes, then a 32-bit word read only to skip it.
            this.ScaleType = buffer.ReadByte();
            this.ScaleValue = buffer.ReadUInt32BigEndian();
            this.Precision = buffer.ReadByte();
            this.UnitType = buffer.ReadByte();
            this.ValueType = buffer.ReadByte();
            buffer.ReadUInt32BigEndian();
            // Prefixes are tested in this order; a name matching none reads no body, leaves
            // SummationData null and goes straight to the trailing timestamp.
            if ( this.ObejctName.StartsWith( EnergyString ) )
            {
                // E.g. a wire timestamp of 1000 is stored as 315532801000; the four values after
                // it are passed to the constructor in reverse of read order.
                long ts = buffer.ReadInt64BigEndian() + 315532800000;
                long val = buffer.ReadInt64BigEndian() * HektoConversion;
                long part6 = buffer.ReadInt64BigEndian() * HektoConversion;
                long part5 = buffer.ReadInt64BigEndian() * HektoConversion;
                long part4 = buffer.ReadInt64BigEndian() * HektoConversion;

                this.SummationData = new EnergySummationData( part4, part5, part6, val, ts );
            }
            else if ( this.ObejctName.StartsWith( ServiceString ) )
            {
                long ts = buffer.ReadInt64BigEndian() + 315532800000;
                long part1 = buffer.ReadInt64BigEndian();
                long part2 = buffer.ReadInt64BigEndian();

                // Also reversed: part2, read last, is the first argument.
                this.SummationData = new ServiceSummationData( part2, part1, ts );
            }
            else if ( this.ObejctName.StartsWith( SimpleString ) )
            {
                long ts = buffer.ReadInt64BigEndian() + 315532800000;
                long part1 = buffer.ReadInt64BigEndian();

                this.SummationData = new SimpleSummationData( part1, ts );
            }
            else if ( this.ObejctName.StartsWith( StatisticString ) )
            {
                long ts = buffer.ReadInt64BigEndian() + 315532800000;
                // A zero value type is replaced by 7 before the length lookup, and the replacement
                // stays in ValueType.
                if ( this.ValueType == 0 ) 
                {
                    // workaround
                    this.ValueType = 7;
                }
                // Min, average and max each take objLenght bytes and are converted with this
                // object's scaling fields, so the branch consumes 16 plus three times objLenght
                // bytes; e.g. a length of 4 takes 28.
                int objLenght = WP4000TypeSystem.GetObjectLength( ( WP4000Type )this.ValueType );
                long nSamples = buffer.ReadInt64BigEndian();
                double min = WP4000TypeSystem.GetDoubleValue(this.ValueType, buffer.ReadBytes(objLenght), this.ScaleType,
                                                   this.ScaleValue, this.Precision, this.UnitType);
                double avr = WP4000TypeSystem.GetDoubleValue(this.ValueType, buffer.ReadBytes(objLenght), this.ScaleType,
                                                   this.ScaleValue, this.Precision, this.UnitType);
                double max = WP4000TypeSystem.GetDoubleValue(this.ValueType, buffer.ReadBytes(objLenght), this.ScaleType,
                                                   this.ScaleValue, this.Precision, this.UnitType);

                // Passed as max, avr, min, the reverse of read order.
                this.SummationData = new StatisticSummationData( max, avr, min, nSamples, ts );
            }

            
            
            // Read after every branch, including the unmatched one, so the layout always ends with
            // this 8-byte field.
            TimeStamp = buffer.ReadInt64BigEndian() + 315532800000;

        }

        public override string ToString()
        {
            return String.Format( "ScaleType: {0}, ScaleValue: {1}, Precision: {2}, UnitType: {3}, ValueType: {4}, RawValue: {5}, TimeStamp: {6}, CollectTimeStamp: {7}, SummationData: {8}, ObjectType: {9}, ObjectID: {10}, ObejctName: {11}", this.ScaleType, this.ScaleValue, this.Precision, this.UnitType, this.ValueType, Extensions.ArrayExtension.ToStringArray( RawValue ), this.TimeStamp, this.CollectTimeStamp, this.SummationData, this.ObjectType, this.ObjectID, this.ObejctName );
        }
    }
}
