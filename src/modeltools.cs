/*
 * Copies property values by name from one object to another through reflection, skipping id, guid,
 * guid2, createdate and one optional extra name.
 */
using System;

public class ModelTools
{
    //拷贝model
    public static void CopyModel(object target, object source, string exclude)
    {

        Type tt = target.GetType();
        Type st = source.GetType();

        System.Reflection.PropertyInfo[] pArrayS = st.GetProperties();

        foreach (System.Reflection.PropertyInfo pS in pArrayS)
        {
            // A value is set only when the target has a writable property of the same name; a
            // property whose type does not match makes SetValue throw.
            System.Reflection.PropertyInfo pT = tt.GetProperty(pS.Name);

            if (pT != null)
            {
                if (pT.CanWrite)
                {
                    if ((pS.Name != "id") && (pS.Name != "guid") && (pS.Name != "guid2") && (pS.Name != "createdate") && (pS.Name != exclude))
                    {
                        pT.SetValue(target, pS.GetValue(source));
                    }
                }
            }
        }

    }

    //泛型两参数形式：同样的拷贝规则，不另外排除
    public static void CopyModel<T>(T target, T source)
    {
        // Passes null for exclude, which matches no property name, so only the fixed names are
        // skipped.
        CopyModel(target, source, null);
    }
 
}
