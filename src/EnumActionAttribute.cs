/*
 * Method attribute that stores an enum type; SomeClass puts it on a method taking an int.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class EnumActionAttribute : UnityEngine.PropertyAttribute {
   public Type enumType;
      
   public EnumActionAttribute(Type enumType) {
      this.enumType = enumType;
   }
}
