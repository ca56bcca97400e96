/*
 * Demonstrates the EnumAction attribute: the public method takes an int and casts it to SomeEnum,
 * and only Buttonworks logs anything.
 */
using UnityEngine;

public class SomeClass : MonoBehaviour {
      public enum SomeEnum {
         Buttonworks,
         Amaziong
      }

      private void ActualMethod(SomeEnum argument) {
         switch (argument) {
            case SomeEnum.Buttonworks: Debug.Log("WORKS");
               break;
            case SomeEnum.Amaziong: 
               break;
         }
      }
      [EnumAction(typeof(SomeEnum))]
      public void SomeMethod(int argument) {
         // An int outside 0–1 casts to an undefined value that matches no case.
         ActualMethod((SomeEnum)argument);
      }
}
