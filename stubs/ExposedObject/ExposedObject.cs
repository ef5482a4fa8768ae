// Stand-in for IgorO.ExposedObject (package not served): ExposedObject.From(object) gives dynamic access to an
// object's members, private ones too; ExposedClass.From(Type) to a type's static members. Reflection only.
using System;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace IgorO.ExposedObjectProject
{
    public class ExposedObject : DynamicObject
    {
        private readonly object objeto;
        private readonly Type tipo;
        private readonly BindingFlags flags;

        protected ExposedObject(object objeto, Type tipo, BindingFlags flags)
        {
            this.objeto = objeto;
            this.tipo = tipo;
            this.flags = flags | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        }

        public static dynamic From(object obj)
        {
            return new ExposedObject(obj, obj.GetType(), BindingFlags.Instance);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;
            var membro = Buscar(binder.Name);
            if (membro is FieldInfo)
            {
                result = ((FieldInfo)membro).GetValue(objeto);
                return true;
            }

            if (membro is PropertyInfo)
            {
                result = ((PropertyInfo)membro).GetValue(objeto, null);
                return true;
            }

            return false;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var membro = Buscar(binder.Name);
            if (membro is FieldInfo)
            {
                ((FieldInfo)membro).SetValue(objeto, value);
                return true;
            }

            if (membro is PropertyInfo)
            {
                ((PropertyInfo)membro).SetValue(objeto, value, null);
                return true;
            }

            return false;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = null;
            for (var t = tipo; t != null; t = t.BaseType)
            {
                var metodo = t.GetMethods(flags).FirstOrDefault(m => m.Name == binder.Name && Aceita(m.GetParameters(), args));
                if (metodo != null)
                {
                    result = metodo.Invoke(objeto, args);
                    return true;
                }
            }

            return false;
        }

        // Private members of base classes are found by walking up the hierarchy.
        private MemberInfo Buscar(string nome)
        {
            for (var t = tipo; t != null; t = t.BaseType)
            {
                var membro = (MemberInfo)t.GetField(nome, flags) ?? t.GetProperty(nome, flags);
                if (membro != null)
                {
                    return membro;
                }
            }

            return null;
        }

        private static bool Aceita(ParameterInfo[] parametros, object[] args)
        {
            return parametros.Length == args.Length
                && parametros.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok);
        }
    }

    public class ExposedClass : ExposedObject
    {
        private ExposedClass(Type tipo) : base(null, tipo, BindingFlags.Static)
        {
        }

        public static dynamic From(Type type)
        {
            return new ExposedClass(type);
        }
    }
}
