using System;
using Guide.Phone;

// Starts the app on the phone host and reads one command a line until quit or end of input.
var phone = new Phone();
phone.Start();
phone.Out.Write(phone.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length == 0)
        continue;
    phone.Out.WriteLine($"> {line}");
    var answer = phone.Command(line);
    if (answer != null)
        phone.Out.WriteLine(answer);
    phone.Out.Write(phone.Screen());
}
