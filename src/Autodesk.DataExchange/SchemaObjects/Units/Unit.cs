/*
 * Describes a measurement unit by display name, type id and unit system, and provides a fixed set
 * of named units built on first use. Unit.IsEquals compares all three fields, so two separately
 * built units with matching values are equal even though they are distinct objects. UnitFactory
 * keeps one cached instance per unit in a private static field. Each property getter fills its
 * field the first time it is read and returns that same object afterwards. UnitSystem defaults to
 * Metric when a caller does not set it.
 */
using System;

namespace Autodesk.DataExchange.SchemaObjects.Units
{
    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='Unit']/*" />
    public class Unit
    {
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='Name']/*" />
        public string Name { get; set; }
        
        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyUnitSystem']/*" />
        public UnitSystem UnitSystem { get; set; } = UnitSystem.Metric;

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyTypeId']/*" />
        public String TypeId { get; set; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyToString']/*" />
        public override string ToString() { return Name; }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='IsEquals']/*" />
        internal bool IsEquals(Unit otherUnit)
        {
            // A null argument returns false here instead of throwing on the member accesses below.
            if (otherUnit == null)
            {
                return false;
            }

            // TypeId, Name and UnitSystem are compared in that order with ordinal string equality.
            // Because TypeId carries a version suffix, Feet ("autodesk.unit.unit:feet-1.0.1") does
            // not equal a unit that differs only by ending in "-1.0.0".
            if (otherUnit.TypeId != TypeId)
            {
                return false;
            }
            if (otherUnit.Name != Name)
            {
                return false;
            }

            // A unit built without setting UnitSystem keeps the Metric default, so a Unit with
            // Name "Meters" and TypeId "autodesk.unit.unit:meters-1.0.0" and nothing else set
            // equals UnitFactory.Meter.
            if(otherUnit.UnitSystem != this.UnitSystem)
            {
                return false;
            }
            return true;
        }
    }

    ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='UnitFactory']/*" />
    public static class UnitFactory
    {
        /// <summary>
        /// Each backing field starts null and is filled on the first read of its property. Later
        /// reads return that same instance, so two reads of one property are equal by reference as
        /// well as by IsEquals.
        /// </summary>
        private static Unit feet = null;

        private static Unit radians = null;

        private static Unit centimeter = null;

        private static Unit meter = null;

        private static Unit milliMeter = null;

        private static Unit nanometers = null;

        private static Unit decimeters = null;

        private static Unit inches = null;

        private static Unit microinches = null;

        private static Unit microns = null;

        private static Unit miles = null;

        private static Unit mils = null;

        private static Unit yards = null;

        private static Unit hectometers = null;

        private static Unit kilometers = null;


        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyFeet']/*" />
        public static Unit Feet
        {
            get
            {
                // Feet is built on the first read and stored. Since Unit's setters are public, a
                // change made through any caller's reference is seen by every later reader of
                // Feet.
                if (feet == null)
                {
                    feet = new Unit()
                    {
                        Name = "Feet",
                        TypeId = "autodesk.unit.unit:feet-1.0.1",
                        UnitSystem = UnitSystem.Imperial
                    };
                }
                return feet;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyRadian']/*" />
        public static Unit Radian
        {
            get
            {
                // Radians is the only unit here that is not a length, and it is tagged Metric.
                if (radians == null)
                {
                    radians = new Unit()
                    {
                        Name = "Radians",
                        TypeId = "autodesk.unit.unit:radians-1.0.0",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return radians;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyCenimeter']/*" />
        public static Unit Centimeter
        {
            get
            {
                // ToString on the returned unit gives its Name, here "Centimeters".
                if (centimeter == null)
                {
                    centimeter = new Unit()
                    {
                        Name = "Centimeters",
                        TypeId = "autodesk.unit.unit:centimeters-1.0.1",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return centimeter;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMeter']/*" />
        public static Unit Meter
        {
            get
            {
                // Meter's TypeId ends in "-1.0.0" while Centimeter and Millimeter end in "-1.0.1".
                // Code that matches units by TypeId must use these exact strings.
                if (meter == null)
                {
                    meter = new Unit()
                    {
                        Name = "Meters",
                        TypeId = "autodesk.unit.unit:meters-1.0.0",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return meter;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMilliMeter']/*" />
        public static Unit MilliMeter
        {
            get
            {
                if (milliMeter == null)
                {
                    milliMeter = new Unit()
                    {
                        Name = "Millimeters",
                        TypeId = "autodesk.unit.unit:millimeters-1.0.1",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return milliMeter;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyDecimeter']/*" />
        public static Unit Decimeter
        {
            get
            {
                if (decimeters == null)
                {
                    decimeters = new Unit()
                    {
                        Name = "Decimeters",
                        TypeId = "autodesk.unit.unit:decimeters-1.0.1",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return decimeters;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyInches']/*" />
        public static Unit Inches
        {
            get
            {
                // Inches, Feet, Yards, Miles, Mils and Microinches are the Imperial units in this
                // factory; every other unit is tagged Metric.
                if (inches == null)
                {
                    inches = new Unit()
                    {
                        Name = "Inches",
                        TypeId = "autodesk.unit.unit:inches-1.0.1",
                        UnitSystem = UnitSystem.Imperial
                    };
                }

                return inches;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMicroinches']/*" />
        public static Unit Microinches
        {
            get
            {
                if (microinches == null)
                {
                    microinches = new Unit()
                    {
                        Name = "Microinches",
                        TypeId = "autodesk.unit.unit:microinches-1.0.0",
                        UnitSystem = UnitSystem.Imperial
                    };
                }

                return microinches;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMicrons']/*" />
        public static Unit Microns
        {
            get
            {
                // Among the Metric units, Microns, Meter, Nanometer and Radian carry "-1.0.0"
                // TypeIds, and the rest carry "-1.0.1".
                if (microns == null)
                {
                    microns = new Unit()
                    {
                        Name = "Microns",
                        TypeId = "autodesk.unit.unit:microns-1.0.0",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return microns;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMiles']/*" />
        public static Unit Miles
        {
            get
            {
                if (miles == null)
                {
                    miles = new Unit()
                    {
                        Name = "Miles",
                        TypeId = "autodesk.unit.unit:miles-1.0.1",
                        UnitSystem = UnitSystem.Imperial
                    };
                }

                return miles;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyMils']/*" />
        public static Unit Mils
        {
            get
            {
                // Mils and Microinches are the Imperial units with "-1.0.0" TypeIds; Feet, Inches,
                // Miles and Yards use "-1.0.1".
                if (mils == null)
                {
                    mils = new Unit()
                    {
                        Name = "Mils",
                        TypeId = "autodesk.unit.unit:mils-1.0.0",
                        UnitSystem = UnitSystem.Imperial
                    };
                }

                return mils;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyNanomater']/*" />
        public static Unit Nanometer
        {
            get
            {
                if (nanometers == null)
                {
                    nanometers = new Unit()
                    {
                        Name = "Nanometers",
                        TypeId = "autodesk.unit.unit:nanometers-1.0.0",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return nanometers;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyYards']/*" />
        public static Unit Yards
        {
            get
            {
                if (yards == null)
                {
                    yards = new Unit()
                    {
                        Name = "Yards",
                        TypeId = "autodesk.unit.unit:yards-1.0.1",
                        UnitSystem = UnitSystem.Imperial
                    };
                }

                return yards;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyHectometer']/*" />
        public static Unit Hectometer
        {
            get
            {
                if (hectometers == null)
                {
                    hectometers = new Unit()
                    {
                        Name = "Hectometers",
                        TypeId = "autodesk.unit.unit:hectometers-1.0.1",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return hectometers;
            }
        }

        ///<include file="../../DataExchangeDocs.xml" path="DataExchange/SchemaObjects/Parameters[@name='PropertyKilometer']/*" />
        public static Unit Kilometer
        {
            get
            {
                // After the first read, the cached kilometers object is returned, so
                // UnitFactory.Kilometer == UnitFactory.Kilometer holds by reference.
                if (kilometers == null)
                {
                    kilometers = new Unit()
                    {
                        Name = "Kilometers",
                        TypeId = "autodesk.unit.unit:kilometers-1.0.1",
                        UnitSystem = UnitSystem.Metric
                    };
                }

                return kilometers;
            }
        }
    }
}
