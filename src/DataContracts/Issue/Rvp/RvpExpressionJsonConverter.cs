/*
 * Converts IRvpExpression trees to and from JSON, where each node is an object with one property
 * named after the node's class whose value holds its members. WriteJson reflects over public
 * readable instance properties, writing enums as names and nested expressions recursively.
 * ReadJson loads the object, and ProcessJObject switches on that class name, recursing into
 * argument sub-objects. A binary operation thus looks like {"BinaryOperation":{"Operation":...,
 * "Argument1":{...}, "Argument2":{...}}}.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Messages.DataContracts.Issue.Rvp
{
    public class RvpExpressionJsonConverter : JsonConverter
    {
        /// <summary>
        /// Applies to the interface itself and to any type implementing it.
        /// </summary>
        public override bool CanConvert(Type objectType) => typeof(IRvpExpression).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            return ProcessJObject(jObject);
        }

        private IRvpExpression ProcessJObject(JObject jObject)
        {
            // Only the first property is read, and further properties are ignored; an empty object
            // makes First throw.
            var firstProperty = jObject.First<KeyValuePair<string, JToken>>();
            var className = firstProperty.Key;
            var jToken = firstProperty.Value;

            IRvpExpression argument1, argument2;

            switch (className)
            {
                case nameof(BinaryOperation):
                    // Enum names are parsed case-sensitively and an unknown name throws, mirroring
                    // WriteJson, which writes enums as names.
                    var op = (BinaryOperationType)Enum.Parse(typeof(BinaryOperationType), jToken["Operation"].ToString());
                    // Each argument must itself be a one-property expression object, which is read
                    // recursively; any other token kind fails the cast.
                    argument1 = ProcessJObject((JObject)jToken["Argument1"]);
                    argument2 = ProcessJObject((JObject)jToken["Argument2"]);
                    return new BinaryOperation(op, argument1, argument2);
                case nameof(IntLiteral):
                    // Literal payloads are converted from the Value property to the literal's CLR
                    // type.
                    return new IntLiteral(jToken["Value"].ToObject<int>());
                case nameof(FloatingPointLiteral):
                    return new FloatingPointLiteral(jToken["Value"].ToObject<double>());
                case nameof(StringLiteral):
                    return new StringLiteral(jToken["Value"].ToObject<string>());
                case nameof(BoolLiteral):
                    return new BoolLiteral(jToken["Value"].ToObject<bool>());
                case nameof(NullLiteral):
                    return new NullLiteral();
                case nameof(NullaryOperation):
                    return new NullaryOperation((NullaryOperationType)Enum.Parse(typeof(NullaryOperationType), jToken["Operation"].ToString()));
                case nameof(TernaryOperation):
                    var ternaryOp = (TernaryOperationType)Enum.Parse(typeof(TernaryOperationType), jToken["Operation"].ToString());
                    argument1 = ProcessJObject((JObject)jToken["Argument1"]);
                    argument2 = ProcessJObject((JObject)jToken["Argument2"]);
                    var argument3 = ProcessJObject((JObject)jToken["Argument3"]);
                    return new TernaryOperation(ternaryOp, argument1, argument2, argument3);
                case nameof(UnaryOperation):
                    var unaryOp = (UnaryOperationType)Enum.Parse(typeof(UnaryOperationType), jToken["Operation"].ToString());
                    argument1 = ProcessJObject((JObject)jToken["Argument"]);
                    return new UnaryOperation(unaryOp, argument1);
                case nameof(Unknown):
                    var type = (ExpressionType)Enum.Parse(typeof(ExpressionType), jToken["Type"].ToString());
                    // Unknown is rebuilt from its Text and Type properties.
                    return new Unknown(jToken["Text"].ToString(), type);
                default:
                    // An expression class is readable only if it has a case here, even though
                    // WriteJson handles any of them.
                    throw new NotImplementedException("Unsupported IRvpExpression type: " + className);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The runtime type's simple name becomes the wrapping property, which ProcessJObject
            // matches with nameof.
            var type = value.GetType();
            writer.WriteStartObject();
            writer.WritePropertyName(type.Name);
            writer.WriteStartObject();
            // Every public readable instance property is written, inherited ones included, in
            // reflection order.
            foreach (var propertyInfo in type.GetProperties().Where(x => x.CanRead && x.GetMethod.IsPublic && !x.GetMethod.IsStatic))
            {
                var propertyValue = propertyInfo.GetValue(value);

                writer.WritePropertyName(propertyInfo.Name);
                switch (propertyValue)
                {
                    case Enum enumValue:
                        writer.WriteValue(enumValue.ToString());

                        break;
                    // Nested expressions are written inline by recursion rather than through the
                    // serializer.
                    case IRvpExpression expressionValue:
                        WriteJson(writer, expressionValue, serializer);

                        break;
                    // Arrays become an object with properties Element0, Element1 and so on, and
                    // each element is handed to the serializer.
                    case IRvpExpression[] arrValue:
                        writer.WriteStartObject();
                        for (int i = 0; i < arrValue.Length; i++)
                        {
                            writer.WritePropertyName($"Element{i}");
                            serializer.Serialize(writer, arrValue[i]);
                        }

                        writer.WriteEndObject();

                        break;
                    default:
                        // Primitives and null go straight to the writer.
                        writer.WriteValue(propertyValue);
                        break;
                }
            }

            // Closes the inner property object first, then the outer wrapper.
            writer.WriteEndObject();
            writer.WriteEndObject();
        }
    }
}
