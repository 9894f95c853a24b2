# Stand-in for OrCAD Capture's Tcl side of the DFT Assistant (namespace melmeliaDftAssistant): the commands the plug-in
# evaluates to read and change the active design, on the design file the stand-in was given (variable design, set by
# stubs/DesignerHost). The design file holds one "[Reference]" section per placed part (a reference given twice is two
# sections of one package), with "Package=<name>", "Value=<value>", "Pin.<number>=<net>" (empty: unconnected) and any
# other "Name=Value" line as a user property (e.g. "MELMELIA=cpld.bsd"). Object ids are numbered in file order. As in
# Capture, a change is made to the open design, which is then modified until it is saved into the file; what changes
# (a part's property, a net's colour) and Capture's message boxes are printed.
namespace eval melmeliaDftAssistant {
    variable design ""
    variable split "--XJTAGSPLIT--"
    variable error "--XJTAGERROR--"
    # The open design's parts while it has changes the file does not hold yet.
    variable modified 0
    variable parts {}
    # The nets the assistant coloured: name, then colour.
    variable colours {}
}

# The placed parts of the design, each a dict of its reference, properties and pins (number, net) in file order.
proc melmeliaDftAssistant::readDesign {} {
    variable design
    variable modified
    variable parts
    if {$modified} {
        return $parts
    }
    set file [open $design r]
    set lines [split [read $file] "\n"]
    close $file
    set read {}
    foreach line $lines {
        set line [string trim $line]
        if {[regexp {^\[(.+)\]$} $line -> reference]} {
            lappend read [dict create reference $reference properties {} pins {}]
        } elseif {[llength $read] > 0 && [regexp {^([^=]+)=(.*)$} $line -> name value]} {
            set part [lindex $read end]
            if {[string match Pin.* $name]} {
                dict lappend part pins [string range $name 4 end] [string trim $value]
            } else {
                dict lappend part properties [string trim $name] [string trim $value]
            }
            lset read end $part
        }
    }
    return $read
}

# Prints what Capture shows or changes, flushed so that it stands in order with the program's own output.
proc melmeliaDftAssistant::print {line} {
    puts $line
    flush stdout
}

# Capture has no active design where the design file is missing.
proc melmeliaDftAssistant::getActiveDesignName {} {
    variable design
    variable error
    if {![file exists $design]} {
        return $error
    }
    return $design
}

proc melmeliaDftAssistant::isModified {} {
    variable modified
    return $modified
}

# Writes the open design into its file.
proc melmeliaDftAssistant::saveProject {} {
    variable design
    variable modified
    set lines {}
    foreach part [readDesign] {
        lappend lines "\[[dict get $part reference]\]"
        foreach {name value} [dict get $part properties] {
            lappend lines "$name=$value"
        }
        foreach {number net} [dict get $part pins] {
            lappend lines "Pin.$number=$net"
        }
    }
    set file [open $design w]
    puts $file [join $lines "\n"]
    close $file
    set modified 0
}

# Marks the open design modified: its parts are held until it is saved.
proc melmeliaDftAssistant::modify {} {
    variable parts [readDesign]
    variable modified 1
}

# Sets a property of the placed part with the id getComponents gives it; the error marker where there is none.
proc melmeliaDftAssistant::setComponentProperty {id name value} {
    variable design
    variable error
    variable parts
    set index [lsearch -exact [partIds [readDesign]] $id]
    if {$index < 0} {
        return $error
    }
    modify
    set part [lindex $parts $index]
    dict set part properties $name $value
    lset parts $index $part
    print "\[design\] [file tail $design]: [dict get $part reference] $name=$value"
}

# Colours the net with the id getNets gives it, in "red green blue", bold (1) or not (0).
proc melmeliaDftAssistant::setNetColor {id rgb bold} {
    variable error
    variable colours
    set name [lindex [netNames [readDesign]] [expr {$id - 1}]]
    if {$name eq ""} {
        return $error
    }
    modify
    dict set colours $name [list $rgb $bold]
    print "\[net\] $name colour $rgb[expr {$bold ? { bold} : {}}]"
}

# Puts the nets the assistant coloured back to Capture's own colour: 1 where there were any, else 0.
proc melmeliaDftAssistant::resetWiresAndNets {} {
    variable colours
    if {[dict size $colours] == 0} {
        return 0
    }
    modify
    foreach name [dict keys $colours] {
        print "\[net\] $name colour default"
    }
    set colours {}
    return 1
}

# The assistant changes no net names, which the second reset would put back.
proc melmeliaDftAssistant::resetWiresAndNets2 {} {
    return 0
}

# Every net in Capture's own colour, as before the assistant coloured any.
proc melmeliaDftAssistant::setDefaultWiresAndNets {} {
    resetWiresAndNets
}

# The stand-in draws no pages.
proc melmeliaDftAssistant::redraw {} {
}

# Capture's message box, with its one button: the button pressed.
proc melmeliaDftAssistant::displayMessageBox {title details} {
    print "\[message\] $title: $details"
    return ok
}

# The names of the design's nets in the order the file first names them: a net's id is its place in the list, from 1.
proc melmeliaDftAssistant::netNames {parts} {
    set names {}
    foreach part $parts {
        foreach {number net} [dict get $part pins] {
            if {$net ne "" && $net ni $names} {
                lappend names $net
            }
        }
    }
    return $names
}

# The ids of the placed parts: parts and their pins' port occurrences are numbered together in file order, from 1.
proc melmeliaDftAssistant::partIds {parts} {
    set ids {}
    set id 0
    foreach part $parts {
        lappend ids [incr id]
        incr id [expr {[llength [dict get $part pins]] / 2}]
    }
    return $ids
}

# A list of nets, each the list of its lines: name and id.
proc melmeliaDftAssistant::getNets {} {
    variable split
    variable error
    if {[catch {readDesign} parts]} {
        return $error
    }
    set nets {}
    set id 0
    foreach name [netNames $parts] {
        lappend nets [list "MELMELIA Net Name$split$name" "MELMELIA Net Id$split[incr id]"]
    }
    return $nets
}

# A list of placed parts, each the list of its lines: reference, package, value, id, user properties, then per pin its
# port occurrence id, number and net.
proc melmeliaDftAssistant::getComponents {} {
    variable split
    variable error
    if {[catch {readDesign} parts]} {
        return $error
    }
    set components {}
    foreach part $parts id [partIds $parts] {
        set reference [dict get $part reference]
        set package $reference
        set value ""
        set properties {}
        foreach {name propertyValue} [dict get $part properties] {
            switch -- $name {
                Package { set package $propertyValue }
                Value { set value $propertyValue }
                default { lappend properties "$name : $propertyValue, " }
            }
        }
        set lines [list "MELMELIA Placed Part$split$reference" "MELMELIA Package Name$split$package" \
            "MELMELIA Part Value$split$value" "MELMELIA Part Id$split$id" "MELMELIA Properties$split$properties"]
        foreach {number net} [dict get $part pins] {
            lappend lines "MELMELIA DboPortOccurrence Id$split[incr id]" "MELMELIA Pin Number$split$number" \
                "MELMELIA Pin Net$split$net"
        }
        lappend components $lines
    }
    return $components
}
