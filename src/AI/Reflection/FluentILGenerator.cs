/*
 * Wraps an ILGenerator so that each method emits one instruction and returns the same wrapper,
 * which lets callers chain a sequence such as loading arguments, casting, constructing an object
 * and returning. Instructions are emitted in call order, and the wrapper keeps no state beyond the
 * generator.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace AI.Reflection
{
    /// <summary>
    /// Emits one opcode a call and returns itself.
    /// </summary>
    public sealed class FluentILGenerator
    {
        private readonly ILGenerator generator;

        public FluentILGenerator(ILGenerator generator)
        {
            this.generator = generator;
        }

        public FluentILGenerator Ldarg_0() => Emit(OpCodes.Ldarg_0);

        public FluentILGenerator Ldarg_1() => Emit(OpCodes.Ldarg_1);

        public FluentILGenerator Ldarg_2() => Emit(OpCodes.Ldarg_2);

        public FluentILGenerator Ldarg_3() => Emit(OpCodes.Ldarg_3);

        /// <summary>
        /// The short form stores the index in one byte, so the index should lie within 0–255; the
        /// cast keeps only the low eight bits.
        /// </summary>
        public FluentILGenerator Ldarg_S(int index)
        {
            generator.Emit(OpCodes.Ldarg_S, (byte)index);
            return this;
        }

        public FluentILGenerator Castclass(Type type)
        {
            generator.Emit(OpCodes.Castclass, type);
            return this;
        }

        public FluentILGenerator Newobj(ConstructorInfo constructor)
        {
            generator.Emit(OpCodes.Newobj, constructor);
            return this;
        }

        public FluentILGenerator Ret() => Emit(OpCodes.Ret);

        /// <summary>
        /// Shared by the opcodes that take no operand.
        /// </summary>
        private FluentILGenerator Emit(OpCode opCode)
        {
            generator.Emit(opCode);
            return this;
        }
    }
}
