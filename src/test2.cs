using System.Collections;
using System.Net;
using System.Net.Sockets;
using UnityEngine;


public class test2 : MonoBehaviour
{
    static UdpClient server;
    static IPEndPoint sender;
    static IPEndPoint iep;
    static UdpClient sock;
    // Start is called before the first frame update
    void Start()
    {
        // str2 has no initializer, so this prints null until some code assigns it.
        print(StaticClass.str2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
public static class StaticClass
{

    public static string str = "selam";
    public static string str2;
    static public ArrayList list = null;

    public static void a()
    {
        list = new ArrayList();
    }
    public static void b()
    {
        // Throws NullReferenceException if a() has not run first, because list starts as null.
        list.Add(null);
    }
}
